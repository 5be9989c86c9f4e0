/*
 * Loads Stage rows from a Bright ByteBuf into a list in file order and a dictionary keyed by
 * Stage.Id. Stage's Resolve and TranslateText have empty bodies, so the two forwarding loops here
 * change nothing.
 */
namespace FightGame.VelsaRia
{
public sealed class TbStage
{
    private readonly System.Collections.Generic.Dictionary<int, Stage> _dataMap;
    private readonly System.Collections.Generic.List<Stage> _dataList;
    
    public TbStage(Bright.Serialization.ByteBuf _buf)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, Stage>();
        _dataList = new System.Collections.Generic.List<Stage>();
        
        for(int n = _buf.ReadSize() ; n > 0 ; --n)
        {
            Stage _v;
            _v = FightGame.VelsaRia.Stage.DeserializeStage(_buf);
            _dataList.Add(_v);
            // Stage ids must be unique, because a repeat makes Dictionary.Add throw and ends
            // construction.
            _dataMap.Add(_v.Id, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, Stage> DataMap => _dataMap;
    public System.Collections.Generic.List<Stage> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown stage Id, whereas Get and the indexer throw.
    /// </summary>
    public Stage GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Stage Get(int key) => _dataMap[key];
    public Stage this[int key] => _dataMap[key];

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
