/*
 * Holds one scene entry read from a ByteBuf: an Id and Name, a Playerspownpoint list, Camerapos
 * and Camerarot, a float Randomrang, a Monsterspownpoint list and a Trappos. Each list is read as
 * a size followed by that many Vector3 values, and ToString renders both lists through
 * CollectionToString.
 */
namespace FightGame.VelsaRia
{
public sealed class sceneitem : Bright.Config.BeanBase 
{
    public const int ID = -1950539179;

    public sceneitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        // The Playerspownpoint block comes after Name. Its count is the smaller of ReadSize() and
        // _buf.Size, so a size of 1000 with Size 40 yields a list of 40 Vector3 values, and the
        // list is created with that capacity.
        Name = _buf.ReadString();
        {int n0 = System.Math.Min(_buf.ReadSize(), _buf.Size); Playerspownpoint = new System.Collections.Generic.List<UnityEngine.Vector3>(n0);for(var i0 = 0 ; i0 < n0 ; i0++) { UnityEngine.Vector3 _e0;_e0 = _buf.ReadUnityVector3(); Playerspownpoint.Add(_e0);}}
        Camerapos = _buf.ReadUnityVector3();
        Camerarot = _buf.ReadUnityVector3();
        // The Monsterspownpoint block after Randomrang uses the same capped count. A size of 0
        // leaves either list empty but not null.
        Randomrang = _buf.ReadFloat();
        {int n1 = System.Math.Min(_buf.ReadSize(), _buf.Size); Monsterspownpoint = new System.Collections.Generic.List<UnityEngine.Vector3>(n1);for(var i1 = 0 ; i1 < n1 ; i1++) { UnityEngine.Vector3 _e1;_e1 = _buf.ReadUnityVector3(); Monsterspownpoint.Add(_e1);}}
        Trappos = _buf.ReadUnityVector3();
    }

    public static sceneitem Deserializesceneitem(Bright.Serialization.ByteBuf _buf)
    {
        return new sceneitem(_buf);
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public System.Collections.Generic.List<UnityEngine.Vector3> Playerspownpoint { get; private set; }
    public UnityEngine.Vector3 Camerapos { get; private set; }
    public UnityEngine.Vector3 Camerarot { get; private set; }
    public float Randomrang { get; private set; }
    public System.Collections.Generic.List<UnityEngine.Vector3> Monsterspownpoint { get; private set; }
    public UnityEngine.Vector3 Trappos { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "Name:" + Name + ","
        + "Playerspownpoint:" + Bright.Common.StringUtil.CollectionToString(Playerspownpoint) + ","
        + "Camerapos:" + Camerapos + ","
        + "Camerarot:" + Camerarot + ","
        + "Randomrang:" + Randomrang + ","
        + "Monsterspownpoint:" + Bright.Common.StringUtil.CollectionToString(Monsterspownpoint) + ","
        + "Trappos:" + Trappos + ","
        + "}";
    }
}
}
