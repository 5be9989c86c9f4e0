/*
 * Holds one rank entry: an int Rank and an int Score, read in that order from a ByteBuf. Resolve
 * and TranslateText do nothing.
 */
namespace FightGame.VelsaRia
{
public sealed class rankitem : Bright.Config.BeanBase 
{
    public const int ID = -970412599;

    public rankitem(Bright.Serialization.ByteBuf _buf) 
    {
        Rank = _buf.ReadInt();
        Score = _buf.ReadInt();
    }

    public static rankitem Deserializerankitem(Bright.Serialization.ByteBuf _buf)
    {
        return new rankitem(_buf);
    }

    public int Rank { get; private set; }
    public int Score { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Rank 3 with Score 500 prints as "{ Rank:3,Score:500,}", with the trailing comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Rank:" + Rank + ","
        + "Score:" + Score + ","
        + "}";
    }
}
}
