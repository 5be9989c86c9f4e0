/*
 * Loads Good rows from a Bright ByteBuf into a list in file order and a dictionary keyed by Id.
 * Good's Resolve and TranslateText are empty, so this table's two forwarding loops have no effect
 * on its rows.
 */
namespace FightGame.VelsaRia
{
public sealed class TbGood
{
    private readonly System.Collections.Generic.Dictionary<int, Good> _dataMap;
    private readonly System.Collections.Generic.List<Good> _dataList;
    
    public TbGood(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Good>();
        _dataList = new System.Collections.Generic.List<Good>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            Good _v;
            _v = FightGame.VelsaRia.Good.DeserializeGood(_buf);
            _dataList.Add(_v);
            // Ids must be unique: Dictionary.Add throws on a duplicate and ends construction.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Good> DataMap => _dataMap;
    public System.Collections.Generic.List<Good> DataList => _dataList;

    /// <summary>
    /// Use this when an Id may be absent, since it returns null instead of throwing.
    /// </summary>
    public Good GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Good Get(int key) => _dataMap[key];
    public Good this[int key] => _dataMap[key];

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
