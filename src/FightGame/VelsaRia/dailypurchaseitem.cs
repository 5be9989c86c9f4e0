/*
 * Holds one daily purchase entry: an int Count, followed by Price and Discount, which are kept as
 * strings. Resolve and TranslateText have empty bodies.
 */
namespace FightGame.VelsaRia
{
public sealed class dailypurchaseitem : Bright.Config.BeanBase 
{
    public const int ID = 160315107;

    public dailypurchaseitem(Bright.Serialization.ByteBuf _buf) 
    {
        Count = _buf.ReadInt();
        Price = _buf.ReadString();
        Discount = _buf.ReadString();
    }

    public static dailypurchaseitem Deserializedailypurchaseitem(Bright.Serialization.ByteBuf _buf)
    {
        return new dailypurchaseitem(_buf);
    }

    public int Count { get; private set; }
    public string Price { get; private set; }
    public string Discount { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Count 3, Price "10" and Discount "0.8" give "{ Count:3,Price:10,Discount:0.8,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Count:" + Count + ","
        + "Price:" + Price + ","
        + "Discount:" + Discount + ","
        + "}";
    }
}
}
