/*
 * Loads weaponitem records from a ByteBuf into a list, which keeps load order, and a dictionary
 * keyed by Id, which holds the same instances. Resolve and TranslateText pass through to each
 * record, and in weaponitem both bodies are empty.
 */
namespace FightGame.VelsaRia
{
public sealed class TbWeapon
{
    private readonly System.Collections.Generic.Dictionary<int, weaponitem> _dataMap;
    private readonly System.Collections.Generic.List<weaponitem> _dataList;
    
    public TbWeapon(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, weaponitem>();
        _dataList = new System.Collections.Generic.List<weaponitem>();
        
        // The leading size is the record count. A count of zero or less skips the loop and leaves
        // both collections empty.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            weaponitem _v;
            _v = weaponitem.Deserializeweaponitem(_buf);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated Id, so a duplicate stops the load partway.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, weaponitem> DataMap => _dataMap;
    public System.Collections.Generic.List<weaponitem> DataList => _dataList;
    
    /// <summary>
    /// Get and the indexer throw KeyNotFoundException for a missing Id, while GetOrDefault returns
    /// null instead.
    /// </summary>
    public weaponitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public weaponitem Get(int key) => _dataMap[key];
    public weaponitem this[int key] => _dataMap[key];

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
