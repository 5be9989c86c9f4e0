/*
 * Loads Gailvchiitem rows from a Bright ByteBuf into a list in file order and a dictionary keyed
 * by Id, so the same rows can be reached by position or by Id. Resolve and TranslateText forward
 * to each row in list order.
 */
namespace FightGame.VelsaRia
{
public sealed class TbGailvchi
{
    private readonly System.Collections.Generic.Dictionary<int, Gailvchiitem> _dataMap;
    private readonly System.Collections.Generic.List<Gailvchiitem> _dataList;
    
    public TbGailvchi(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Gailvchiitem>();
        _dataList = new System.Collections.Generic.List<Gailvchiitem>();
        
        // ReadSize supplies the number of rows. A count of zero leaves the table empty, and every
        // Get call then throws.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            Gailvchiitem _v;
            _v = FightGame.VelsaRia.Gailvchiitem.DeserializeGailvchiitem(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Gailvchiitem> DataMap => _dataMap;
    public System.Collections.Generic.List<Gailvchiitem> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing Id, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public Gailvchiitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Gailvchiitem Get(int key) => _dataMap[key];
    public Gailvchiitem this[int key] => _dataMap[key];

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
