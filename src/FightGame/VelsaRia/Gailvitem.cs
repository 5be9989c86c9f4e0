/*
 * Holds one row of a table of thirteen integers, an Id followed by Lv1 through Lv12, read in a
 * fixed order from a Bright ByteBuf. TbGailv builds each row through DeserializeGailvitem, which
 * only runs the constructor. The properties have private setters, so their values can change only
 * inside this class. Resolve and TranslateText have empty bodies, so calling them leaves a row
 * unchanged.
 */
namespace FightGame.VelsaRia
{
/// <summary>
///  道具掉落概率
/// </summary>
public sealed class Gailvitem :  Bright.Config.BeanBase 
{
    public const int ID = 290881474;

    /// <summary>
    /// Reads thirteen ints in exactly the order the buffer was written. Swapping or adding a read
    /// shifts every later field and misreads the rest of the buffer, including the rows that
    /// follow.
    /// </summary>
    public Gailvitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Lv1 = _buf.ReadInt();
        Lv2 = _buf.ReadInt();
        Lv3 = _buf.ReadInt();
        Lv4 = _buf.ReadInt();
        Lv5 = _buf.ReadInt();
        Lv6 = _buf.ReadInt();
        Lv7 = _buf.ReadInt();
        Lv8 = _buf.ReadInt();
        Lv9 = _buf.ReadInt();
        Lv10 = _buf.ReadInt();
        Lv11 = _buf.ReadInt();
        Lv12 = _buf.ReadInt();
    }

    public static Gailvitem DeserializeGailvitem(Bright.Serialization.ByteBuf _buf)
    {
        return new FightGame.VelsaRia.Gailvitem(_buf);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get; private set; }
    public int Lv1 { get; private set; }
    public int Lv2 { get; private set; }
    public int Lv3 { get; private set; }
    public int Lv4 { get; private set; }
    public int Lv5 { get; private set; }
    public int Lv6 { get; private set; }
    public int Lv7 { get; private set; }
    public int Lv8 { get; private set; }
    public int Lv9 { get; private set; }
    public int Lv10 { get; private set; }
    public int Lv11 { get; private set; }
    public int Lv12 { get; private set; }

    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public override string ToString()
    {
        // Produces text such as { Id:1,Lv1:5,...,Lv12:0,}, with a comma after every field, the
        // last one included.
        return "{ "
        + "Id" + ":" + Id + ","
        + "Lv1" + ":" + Lv1 + ","
        + "Lv2" + ":" + Lv2 + ","
        + "Lv3" + ":" + Lv3 + ","
        + "Lv4" + ":" + Lv4 + ","
        + "Lv5" + ":" + Lv5 + ","
        + "Lv6" + ":" + Lv6 + ","
        + "Lv7" + ":" + Lv7 + ","
        + "Lv8" + ":" + Lv8 + ","
        + "Lv9" + ":" + Lv9 + ","
        + "Lv10" + ":" + Lv10 + ","
        + "Lv11" + ":" + Lv11 + ","
        + "Lv12" + ":" + Lv12 + ","
        + "}";
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }
}
}
