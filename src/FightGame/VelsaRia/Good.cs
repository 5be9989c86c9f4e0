/*
 * Holds one row of a table with an int Id, two strings (Name and Dec) and two ints (Price and
 * Icon), read from a Bright ByteBuf. TbGood builds each row through DeserializeGood. Resolve and
 * TranslateText are empty, so they leave a row unchanged.
 */
namespace FightGame.VelsaRia
{
/// <summary>
///  收集品表
/// </summary>
public sealed class Good :  Bright.Config.BeanBase 
{
    public const int ID = -358242713;

    /// <summary>
    /// Mixes ReadInt and ReadString calls in the order the data was written. The types and the
    /// order must both match, or every later field is read from the wrong bytes.
    /// </summary>
    public Good(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        Dec = _buf.ReadString();
        Price = _buf.ReadInt();
        Icon = _buf.ReadInt();
    }

    public static Good DeserializeGood(Bright.Serialization.ByteBuf _buf)
    {
        return new FightGame.VelsaRia.Good(_buf);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int Id { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string Dec { get; private set; }
    /// <summary>
    /// 价格
    /// </summary>
    public int Price { get; private set; }
    /// <summary>
    /// 图标ID
    /// </summary>
    public int Icon { get; private set; }

    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Id" + ":" + Id + ","
        + "Name" + ":" + Name + ","
        + "Dec" + ":" + Dec + ","
        + "Price" + ":" + Price + ","
        + "Icon" + ":" + Icon + ","
        + "}";
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }
}
}
