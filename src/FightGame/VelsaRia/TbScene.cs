/*
 * Reads sceneitem rows from a Bright ByteBuf into a list in file order and a dictionary keyed by
 * Id, both holding the same objects. Resolve and TranslateText forward to each row in list order.
 */
namespace FightGame.VelsaRia
{
public sealed class TbScene
{
    private readonly System.Collections.Generic.Dictionary<int, sceneitem> _dataMap;
    private readonly System.Collections.Generic.List<sceneitem> _dataList;
    
    public TbScene(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, sceneitem>();
        _dataList = new System.Collections.Generic.List<sceneitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            sceneitem _v;
            _v = FightGame.VelsaRia.sceneitem.Deserializesceneitem(_buf);
            _dataList.Add(_v);
            // A duplicate Id throws ArgumentException here, after the row is already in _dataList.
            _dataMap.Add(_v.Id, _v);
        }
    }

    /// <summary>
    /// These expose the internal collections themselves, so changes made through DataMap are not
    /// mirrored in DataList.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, sceneitem> DataMap => _dataMap;
    public System.Collections.Generic.List<sceneitem> DataList => _dataList;

    public sceneitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public sceneitem Get(int key) => _dataMap[key];
    public sceneitem this[int key] => _dataMap[key];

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
