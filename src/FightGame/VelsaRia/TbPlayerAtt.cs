/*
 * Loads playeratritem rows from a Bright ByteBuf into a list in file order and a dictionary keyed
 * by Level, so lookups take a level number. Resolve and TranslateText pass through to every row in
 * list order.
 */
namespace FightGame.VelsaRia
{
public sealed class TbPlayerAtt
{
    private readonly System.Collections.Generic.Dictionary<int, playeratritem> _dataMap;
    private readonly System.Collections.Generic.List<playeratritem> _dataList;
    
    public TbPlayerAtt(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, playeratritem>();
        _dataList = new System.Collections.Generic.List<playeratritem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            playeratritem _v;
            _v = FightGame.VelsaRia.playeratritem.Deserializeplayeratritem(_buf);
            _dataList.Add(_v);
            // Rows are keyed by Level, not Id. A repeated Level makes Dictionary.Add throw and
            // stops the load.
            _dataMap.Add(_v.Level, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, playeratritem> DataMap => _dataMap;
    public System.Collections.Generic.List<playeratritem> DataList => _dataList;

    /// <summary>
    /// Returns null when the level has no row, whereas Get and the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public playeratritem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public playeratritem Get(int key) => _dataMap[key];
    public playeratritem this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}
}
