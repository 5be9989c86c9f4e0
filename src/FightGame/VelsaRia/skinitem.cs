/*
 * Holds one skin entry read from a ByteBuf: an Id, the strings Name, Prefabname and Dec, the ints
 * Quality, Shard and Shardid, and the three Vector3 values Rotation, Scale and BoxScale. Resolve
 * and TranslateText have empty bodies, so Name and Dec never pass through a translator here.
 */
namespace FightGame.VelsaRia
{
public sealed class skinitem : Bright.Config.BeanBase 
{
    public const int ID = 917124762;

    public skinitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        Prefabname = _buf.ReadString();
        Dec = _buf.ReadString();
        Quality = _buf.ReadInt();
        // Shard and Shardid are two separate ints read one after the other, and nothing here ties
        // one to the other.
        Shard = _buf.ReadInt();
        Shardid = _buf.ReadInt();
        Rotation = _buf.ReadUnityVector3();
        Scale = _buf.ReadUnityVector3();
        // BoxScale is the last read, so the buffer sits just past it when the constructor returns.
        BoxScale = _buf.ReadUnityVector3();
    }

    public static skinitem Deserializeskinitem(Bright.Serialization.ByteBuf _buf)
    {
        return new skinitem(_buf);
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Prefabname { get; private set; }
    public string Dec { get; private set; }
    public int Quality { get; private set; }
    public int Shard { get; private set; }
    public int Shardid { get; private set; }
    public UnityEngine.Vector3 Rotation { get; private set; }
    public UnityEngine.Vector3 Scale { get; private set; }
    public UnityEngine.Vector3 BoxScale { get; private set; }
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
        + "Prefabname:" + Prefabname + ","
        + "Dec:" + Dec + ","
        + "Quality:" + Quality + ","
        + "Shard:" + Shard + ","
        + "Shardid:" + Shardid + ","
        + "Rotation:" + Rotation + ","
        + "Scale:" + Scale + ","
        + "BoxScale:" + BoxScale + ","
        + "}";
    }
}
}
