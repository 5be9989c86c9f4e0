/*
 * Keeps every chestitem row read from a Bright ByteBuf in two collections built together in one
 * pass: a list in file order and a dictionary keyed by Id. Both hold the same row objects.
 */
namespace FightGame.VelsaRia
{
public sealed class TbChest
{
    private readonly System.Collections.Generic.Dictionary<int, chestitem> _dataMap;
    private readonly System.Collections.Generic.List<chestitem> _dataList;
    
    public TbChest(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, chestitem>();
        _dataList = new System.Collections.Generic.List<chestitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            chestitem _v;
            _v = FightGame.VelsaRia.chestitem.Deserializechestitem(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    /// <summary>
    /// These return the live internal collections. Adding to one does not update the other.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, chestitem> DataMap => _dataMap;
    public System.Collections.Generic.List<chestitem> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown key, whereas Get and the indexer throw KeyNotFoundException from
    /// the dictionary.
    /// </summary>
    public chestitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public chestitem Get(int key) => _dataMap[key];
    public chestitem this[int key] => _dataMap[key];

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
