/*
 * Reads effectitem rows from a Bright ByteBuf, adding each one to a list and to a dictionary keyed
 * by Id. Offers lookups by key, plus two passes that forward Resolve and TranslateText to every
 * row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbEffect
{
    private readonly System.Collections.Generic.Dictionary<int, effectitem> _dataMap;
    private readonly System.Collections.Generic.List<effectitem> _dataList;
    
    public TbEffect(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, effectitem>();
        _dataList = new System.Collections.Generic.List<effectitem>();
        
        // Each pass deserializes one row and moves the buffer past it, so rows are read strictly
        // in order. The loop runs as many times as ReadSize returned.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            effectitem _v;
            _v = FightGame.VelsaRia.effectitem.Deserializeeffectitem(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, effectitem> DataMap => _dataMap;
    public System.Collections.Generic.List<effectitem> DataList => _dataList;

    /// <summary>
    /// Returns null on a miss, whereas Get and the indexer throw.
    /// </summary>
    public effectitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public effectitem Get(int key) => _dataMap[key];
    public effectitem this[int key] => _dataMap[key];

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
