/*
 * Holds one chest entry read field by field from a ByteBuf: Id, Set, an Item string with its Num,
 * Desc, then ChanceMin, ChanceMax and a float Chance. Deserializechestitem only wraps the
 * constructor, Resolve and TranslateText do nothing, and ToString prints every field.
 */
namespace FightGame.VelsaRia
{
public sealed class chestitem : Bright.Config.BeanBase 
{
    public const int ID = 1480044106;

    public chestitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Set = _buf.ReadInt();
        Item = _buf.ReadString();
        Num = _buf.ReadInt();
        Desc = _buf.ReadString();
        ChanceMin = _buf.ReadInt();
        ChanceMax = _buf.ReadInt();
        Chance = _buf.ReadFloat();
    }

    public static chestitem Deserializechestitem(Bright.Serialization.ByteBuf _buf)
    {
        return new chestitem(_buf);
    }

    public int Id { get; private set; }
    public int Set { get; private set; }
    public string Item { get; private set; }
    public int Num { get; private set; }
    public string Desc { get; private set; }
    public int ChanceMin { get; private set; }
    public int ChanceMax { get; private set; }
    public float Chance { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// The output keeps a comma before the closing brace, for example "{ Id:1,...,Chance:0.5,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "Set:" + Set + ","
        + "Item:" + Item + ","
        + "Num:" + Num + ","
        + "Desc:" + Desc + ","
        + "ChanceMin:" + ChanceMin + ","
        + "ChanceMax:" + ChanceMax + ","
        + "Chance:" + Chance + ","
        + "}";
    }
}
}
