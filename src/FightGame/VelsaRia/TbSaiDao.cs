/*
 * Loads saidaoitem rows from a Bright ByteBuf into a list in file order and a dictionary keyed by
 * Id. Lookups use the dictionary. Resolve and TranslateText walk the list and forward to each row,
 * so rows are visited in file order.
 */
namespace FightGame.VelsaRia
{
/// <summary>
/// 赛道配置
/// </summary>
public sealed class TbSaiDao
{
    private readonly System.Collections.Generic.Dictionary<int, saidaoitem> _dataMap;
    private readonly System.Collections.Generic.List<saidaoitem> _dataList;
    
    public TbSaiDao(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, saidaoitem>();
        _dataList = new System.Collections.Generic.List<saidaoitem>();
        
        // The loop runs once for each row counted by ReadSize. Each deserialize call leaves the
        // buffer at the start of the next row.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            saidaoitem _v;
            _v = FightGame.VelsaRia.saidaoitem.Deserializesaidaoitem(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, saidaoitem> DataMap => _dataMap;
    public System.Collections.Generic.List<saidaoitem> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing Id, whereas Get and the indexer throw.
    /// </summary>
    public saidaoitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public saidaoitem Get(int key) => _dataMap[key];
    public saidaoitem this[int key] => _dataMap[key];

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
