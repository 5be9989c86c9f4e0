/*
 * Holds one level entry: three ints, Level, Xprequire and Xprequireperlevel, read in that order
 * from a ByteBuf. Resolve and TranslateText are empty, and ToString lists all three.
 */
namespace FightGame.VelsaRia
{
public sealed class levelitem : Bright.Config.BeanBase 
{
    public const int ID = -1041143475;

    /// <summary>
    /// No bounds are checked, so any int the buffer holds is kept.
    /// </summary>
    public levelitem(Bright.Serialization.ByteBuf _buf) 
    {
        Level = _buf.ReadInt();
        Xprequire = _buf.ReadInt();
        Xprequireperlevel = _buf.ReadInt();
    }

    public static levelitem Deserializelevelitem(Bright.Serialization.ByteBuf _buf)
    {
        return new levelitem(_buf);
    }

    public int Level { get; private set; }
    public int Xprequire { get; private set; }
    public int Xprequireperlevel { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Level 2, Xprequire 100 and Xprequireperlevel 20 give "{
    /// Level:2,Xprequire:100,Xprequireperlevel:20,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Level:" + Level + ","
        + "Xprequire:" + Xprequire + ","
        + "Xprequireperlevel:" + Xprequireperlevel + ","
        + "}";
    }
}
}
