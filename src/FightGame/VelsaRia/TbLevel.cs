/*
 * Loads levelitem rows from a Bright ByteBuf into a list in file order and a dictionary keyed by
 * each row's Level. Every lookup therefore takes a level number rather than an Id. Resolve and
 * TranslateText forward to each row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbLevel
{
    private readonly System.Collections.Generic.Dictionary<int, levelitem> _dataMap;
    private readonly System.Collections.Generic.List<levelitem> _dataList;
    
    public TbLevel(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, levelitem>();
        _dataList = new System.Collections.Generic.List<levelitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            levelitem _v;
            _v = FightGame.VelsaRia.levelitem.Deserializelevelitem(_buf);
            _dataList.Add(_v);
            // Two rows with the same Level make Dictionary.Add throw, so each level may appear
            // only once.
            _dataMap.Add(_v.Level, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, levelitem> DataMap => _dataMap;
    public System.Collections.Generic.List<levelitem> DataList => _dataList;

    /// <summary>
    /// Returns null for a level that has no row.
    /// </summary>
    public levelitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public levelitem Get(int key) => _dataMap[key];
    public levelitem this[int key] => _dataMap[key];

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
