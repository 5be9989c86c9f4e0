/*
 * Builds the Gailvitem table from a Bright ByteBuf as a list in file order plus a dictionary from
 * Id to row. Gailvitem.Resolve and Gailvitem.TranslateText have empty bodies, so this table's
 * Resolve and TranslateText loops visit every row but change nothing.
 */
namespace FightGame.VelsaRia
{
public sealed class TbGailv
{
    private readonly System.Collections.Generic.Dictionary<int, Gailvitem> _dataMap;
    private readonly System.Collections.Generic.List<Gailvitem> _dataList;
    
    public TbGailv(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Gailvitem>();
        _dataList = new System.Collections.Generic.List<Gailvitem>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            Gailvitem _v;
            _v = FightGame.VelsaRia.Gailvitem.DeserializeGailvitem(_buf);
            _dataList.Add(_v);
            // A repeated Id makes Dictionary.Add throw, after that row has already been added to
            // _dataList.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Gailvitem> DataMap => _dataMap;
    public System.Collections.Generic.List<Gailvitem> DataList => _dataList;

    /// <summary>
    /// Returns null when no row has the given Id.
    /// </summary>
    public Gailvitem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Gailvitem Get(int key) => _dataMap[key];
    public Gailvitem this[int key] => _dataMap[key];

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
