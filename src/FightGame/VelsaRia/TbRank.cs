/*
 * Loads rankitem rows from a Bright ByteBuf into a list in file order and a dictionary keyed by
 * each row's Rank, so lookups take a rank value. Resolve and TranslateText forward to every row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbRank
{
    private readonly System.Collections.Generic.Dictionary<int, rankitem> _dataMap;
    private readonly System.Collections.Generic.List<rankitem> _dataList;
    
    public TbRank(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, rankitem>();
        _dataList = new System.Collections.Generic.List<rankitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            rankitem _v;
            _v = FightGame.VelsaRia.rankitem.Deserializerankitem(_buf);
            _dataList.Add(_v);
            // Rank values must be unique, since Dictionary.Add throws on a duplicate key.
            _dataMap.Add(_v.Rank, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, rankitem> DataMap => _dataMap;
    public System.Collections.Generic.List<rankitem> DataList => _dataList;

    /// <summary>
    /// Returns null for a rank that has no row, whereas Get and the indexer throw.
    /// </summary>
    public rankitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public rankitem Get(int key) => _dataMap[key];
    public rankitem this[int key] => _dataMap[key];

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
