/*
 * Holds one saidaoitem entry read from a ByteBuf in fifteen steps. These are an Id and Name, a run
 * of ten floats from Height to Frameheight3, the two ints Eatexp and Leveluprequire, and finally a
 * Prefabname string. Deserializesaidaoitem only calls the constructor, Resolve and TranslateText
 * are empty, and ToString prints the fields in read order.
 */
namespace FightGame.VelsaRia
{
public sealed class saidaoitem : Bright.Config.BeanBase 
{
    public const int ID = 1264652148;

    public saidaoitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        // The ten floats are read back to back with no separator. Adding or removing one here
        // would put Eatexp, Leveluprequire and Prefabname on the wrong bytes.
        Height = _buf.ReadFloat();
        Width = _buf.ReadFloat();
        Imagefactor = _buf.ReadFloat();
        Boxheight = _buf.ReadFloat();
        // Speed, Speed2 and Speed3 are separate values with no link between them in this class,
        // and the same holds for the three Frameheight fields.
        Speed = _buf.ReadFloat();
        Speed2 = _buf.ReadFloat();
        Speed3 = _buf.ReadFloat();
        Frameheight1 = _buf.ReadFloat();
        Frameheight2 = _buf.ReadFloat();
        Frameheight3 = _buf.ReadFloat();
        Eatexp = _buf.ReadInt();
        Leveluprequire = _buf.ReadInt();
        Prefabname = _buf.ReadString();
    }

    public static saidaoitem Deserializesaidaoitem(Bright.Serialization.ByteBuf _buf)
    {
        return new saidaoitem(_buf);
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public float Height { get; private set; }
    public float Width { get; private set; }
    public float Imagefactor { get; private set; }
    public float Boxheight { get; private set; }
    public float Speed { get; private set; }
    public float Speed2 { get; private set; }
    public float Speed3 { get; private set; }
    public float Frameheight1 { get; private set; }
    public float Frameheight2 { get; private set; }
    public float Frameheight3 { get; private set; }
    public int Eatexp { get; private set; }
    public int Leveluprequire { get; private set; }
    public string Prefabname { get; private set; }
    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Each float prints with the current culture's default format, since string concatenation
    /// calls float.ToString().
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "Name:" + Name + ","
        + "Height:" + Height + ","
        + "Width:" + Width + ","
        + "Imagefactor:" + Imagefactor + ","
        + "Boxheight:" + Boxheight + ","
        + "Speed:" + Speed + ","
        + "Speed2:" + Speed2 + ","
        + "Speed3:" + Speed3 + ","
        + "Frameheight1:" + Frameheight1 + ","
        + "Frameheight2:" + Frameheight2 + ","
        + "Frameheight3:" + Frameheight3 + ","
        + "Eatexp:" + Eatexp + ","
        + "Leveluprequire:" + Leveluprequire + ","
        + "Prefabname:" + Prefabname + ","
        + "}";
    }
}
}
