/*
 * Loads every AI row from a Bright ByteBuf into two collections: a list in file order and a
 * dictionary keyed by Id. Lookups go through the dictionary, while Resolve and TranslateText walk
 * the list and forward to each row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbAI
{
    private readonly System.Collections.Generic.Dictionary<int, AI> _dataMap;
    private readonly System.Collections.Generic.List<AI> _dataList;
    
    public TbAI(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, AI>();
        _dataList = new System.Collections.Generic.List<AI>();
        
        // ReadSize gives the row count and n counts down from it, so a count of 0 leaves both
        // collections empty. Dictionary.Add throws on a repeated Id, so a duplicate id stops the
        // load.
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            AI _v;
            _v = FightGame.VelsaRia.AI.DeserializeAI(_buf);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, AI> DataMap => _dataMap;
    public System.Collections.Generic.List<AI> DataList => _dataList;

    public AI GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AI Get(int key) => _dataMap[key];
    public AI this[int key] => _dataMap[key];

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
