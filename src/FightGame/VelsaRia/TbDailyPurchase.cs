/*
 * Loads dailypurchaseitem rows from a Bright ByteBuf into a list in file order and a dictionary
 * keyed by each row's Count rather than an Id. The lookup methods therefore take a Count value.
 * Resolve and TranslateText forward to each row in list order.
 */
namespace FightGame.VelsaRia
{
public sealed class TbDailyPurchase
{
    private readonly System.Collections.Generic.Dictionary<int, dailypurchaseitem> _dataMap;
    private readonly System.Collections.Generic.List<dailypurchaseitem> _dataList;
    
    public TbDailyPurchase(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, dailypurchaseitem>();
        _dataList = new System.Collections.Generic.List<dailypurchaseitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            dailypurchaseitem _v;
            _v = FightGame.VelsaRia.dailypurchaseitem.Deserializedailypurchaseitem(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException if two rows share the same Count, so Count
            // must be unique across the table.
            _dataMap.Add(_v.Count, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, dailypurchaseitem> DataMap => _dataMap;
    public System.Collections.Generic.List<dailypurchaseitem> DataList => _dataList;

    /// <summary>
    /// A missing Count yields null here, whereas Get and the indexer throw.
    /// </summary>
    public dailypurchaseitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public dailypurchaseitem Get(int key) => _dataMap[key];
    public dailypurchaseitem this[int key] => _dataMap[key];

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
