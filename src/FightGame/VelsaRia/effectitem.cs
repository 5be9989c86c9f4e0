/*
 * Describes one effect entry read from a ByteBuf: an Id, a Prefabname, an int Worldorlocal, the
 * three Vector3 values Pos, Qua and Scale, an int Loop and a float Dua. Nothing is checked or
 * converted after the reads, and Resolve and TranslateText are empty.
 */
namespace FightGame.VelsaRia
{
public sealed class effectitem : Bright.Config.BeanBase 
{
    public const int ID = -710547922;

    public effectitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Prefabname = _buf.ReadString();
        Worldorlocal = _buf.ReadInt();
        // Qua is stored as a Vector3, the same type as Pos and Scale, so it has three components.
        Pos = _buf.ReadUnityVector3();
        Qua = _buf.ReadUnityVector3();
        Scale = _buf.ReadUnityVector3();
        Loop = _buf.ReadInt();
        Dua = _buf.ReadFloat();
    }

    public static effectitem Deserializeeffectitem(Bright.Serialization.ByteBuf _buf)
    {
        return new effectitem(_buf);
    }

    public int Id { get; private set; }
    public string Prefabname { get; private set; }
    public int Worldorlocal { get; private set; }
    public UnityEngine.Vector3 Pos { get; private set; }
    public UnityEngine.Vector3 Qua { get; private set; }
    public UnityEngine.Vector3 Scale { get; private set; }
    public int Loop { get; private set; }
    public float Dua { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// The Vector3 fields print through Vector3's own ToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "Prefabname:" + Prefabname + ","
        + "Worldorlocal:" + Worldorlocal + ","
        + "Pos:" + Pos + ","
        + "Qua:" + Qua + ","
        + "Scale:" + Scale + ","
        + "Loop:" + Loop + ","
        + "Dua:" + Dua + ","
        + "}";
    }
}
}
