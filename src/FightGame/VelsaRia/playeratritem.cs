/*
 * Holds one player attribute entry of five ints: Level, Cost, Vit, Vitregen and Attackpower, read
 * in that order from a ByteBuf. Resolve and TranslateText leave it unchanged.
 */
namespace FightGame.VelsaRia
{
public sealed class playeratritem : Bright.Config.BeanBase 
{
    public const int ID = -1036415513;

    /// <summary>
    /// Each ReadInt advances the buffer, so this order must match the data. Moving Cost after Vit
    /// would swap their values.
    /// </summary>
    public playeratritem(Bright.Serialization.ByteBuf _buf) 
    {
        Level = _buf.ReadInt();
        Cost = _buf.ReadInt();
        Vit = _buf.ReadInt();
        Vitregen = _buf.ReadInt();
        Attackpower = _buf.ReadInt();
    }

    public static playeratritem Deserializeplayeratritem(Bright.Serialization.ByteBuf _buf)
    {
        return new playeratritem(_buf);
    }

    public int Level { get; private set; }
    public int Cost { get; private set; }
    public int Vit { get; private set; }
    public int Vitregen { get; private set; }
    public int Attackpower { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Prints all five fields, for example "{ Level:1,Cost:0,Vit:100,Vitregen:5,Attackpower:10,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Level:" + Level + ","
        + "Cost:" + Cost + ","
        + "Vit:" + Vit + ","
        + "Vitregen:" + Vitregen + ","
        + "Attackpower:" + Attackpower + ","
        + "}";
    }
}
}
