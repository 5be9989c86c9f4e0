/*
 * Holds one uiparamitem entry: twenty floats read one after another from a ByteBuf, with no int,
 * string or vector among them. Deserializeuiparamitem only calls the constructor, and Resolve and
 * TranslateText have empty bodies. ToString prints the twenty values in the order they are read.
 */
namespace FightGame.VelsaRia
{
public sealed class uiparamitem : Bright.Config.BeanBase 
{
    public const int ID = 782957634;

    public uiparamitem(Bright.Serialization.ByteBuf _buf) 
    {
        // Every field has the same type, so a reordering here would not fail. Each property would
        // quietly get its neighbour's value.
        BoomFly = _buf.ReadFloat();
        AFtBoom = _buf.ReadFloat();
        FlyToPlayer = _buf.ReadFloat();
        UPScore = _buf.ReadFloat();
        BeforeScaleBig = _buf.ReadFloat();
        ScaleBigPlayer = _buf.ReadFloat();
        BeforeUpRank = _buf.ReadFloat();
        UpRank = _buf.ReadFloat();
        BeforeScaleSmall = _buf.ReadFloat();
        ScaleSmallPlayer = _buf.ReadFloat();
        // BoomCount is a float like the others, so any count it holds keeps the float type and may
        // carry a fraction.
        BoomCount = _buf.ReadFloat();
        Hight = _buf.ReadFloat();
        Width = _buf.ReadFloat();
        // ScaleMultiple sits between the Hight/Width pair and the Width1/Height1 pair, which makes
        // it the fourteenth value read.
        ScaleMultiple = _buf.ReadFloat();
        Width1 = _buf.ReadFloat();
        Height1 = _buf.ReadFloat();
        // WidthScale1, HeightScale1, WidthScale2 and HeightScale2 close the record. HeightScale2
        // is the last float, leaving the buffer just past it.
        WidthScale1 = _buf.ReadFloat();
        HeightScale1 = _buf.ReadFloat();
        WidthScale2 = _buf.ReadFloat();
        HeightScale2 = _buf.ReadFloat();
    }

    public static uiparamitem Deserializeuiparamitem(Bright.Serialization.ByteBuf _buf)
    {
        return new uiparamitem(_buf);
    }

    public float BoomFly { get; private set; }
    public float AFtBoom { get; private set; }
    public float FlyToPlayer { get; private set; }
    public float UPScore { get; private set; }
    public float BeforeScaleBig { get; private set; }
    public float ScaleBigPlayer { get; private set; }
    public float BeforeUpRank { get; private set; }
    public float UpRank { get; private set; }
    public float BeforeScaleSmall { get; private set; }
    public float ScaleSmallPlayer { get; private set; }
    public float BoomCount { get; private set; }
    public float Hight { get; private set; }
    public float Width { get; private set; }
    public float ScaleMultiple { get; private set; }
    public float Width1 { get; private set; }
    public float Height1 { get; private set; }
    public float WidthScale1 { get; private set; }
    public float HeightScale1 { get; private set; }
    public float WidthScale2 { get; private set; }
    public float HeightScale2 { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// With all values 0 the string is "{ BoomFly:0,AFtBoom:0,...,HeightScale2:0,}", since a float
    /// 0 prints as 0.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "BoomFly:" + BoomFly + ","
        + "AFtBoom:" + AFtBoom + ","
        + "FlyToPlayer:" + FlyToPlayer + ","
        + "UPScore:" + UPScore + ","
        + "BeforeScaleBig:" + BeforeScaleBig + ","
        + "ScaleBigPlayer:" + ScaleBigPlayer + ","
        + "BeforeUpRank:" + BeforeUpRank + ","
        + "UpRank:" + UpRank + ","
        + "BeforeScaleSmall:" + BeforeScaleSmall + ","
        + "ScaleSmallPlayer:" + ScaleSmallPlayer + ","
        + "BoomCount:" + BoomCount + ","
        + "Hight:" + Hight + ","
        + "Width:" + Width + ","
        + "ScaleMultiple:" + ScaleMultiple + ","
        + "Width1:" + Width1 + ","
        + "Height1:" + Height1 + ","
        + "WidthScale1:" + WidthScale1 + ","
        + "HeightScale1:" + HeightScale1 + ","
        + "WidthScale2:" + WidthScale2 + ","
        + "HeightScale2:" + HeightScale2 + ","
        + "}";
    }
}
}
