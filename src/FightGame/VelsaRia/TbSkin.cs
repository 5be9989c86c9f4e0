/*
 * Loads skinitem rows from a Bright ByteBuf into a list in file order and a dictionary keyed by
 * Id. Exposes lookup by Id, plus two passes that forward Resolve and TranslateText to every row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbSkin
{
    private readonly System.Collections.Generic.Dictionary<int, skinitem> _dataMap;
    private readonly System.Collections.Generic.List<skinitem> _dataList;
    
    public TbSkin(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, skinitem>();
        _dataList = new System.Collections.Generic.List<skinitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            skinitem _v;
            _v = FightGame.VelsaRia.skinitem.Deserializeskinitem(_buf);
            _dataList.Add(_v);
            // Ids must be unique, because Dictionary.Add throws on a repeat and stops the load.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, skinitem> DataMap => _dataMap;
    public System.Collections.Generic.List<skinitem> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown Id, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public skinitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public skinitem Get(int key) => _dataMap[key];
    public skinitem this[int key] => _dataMap[key];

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
