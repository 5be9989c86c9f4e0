/*
 * Holds one weapon entry read from a ByteBuf: an Id, the strings Name, Prefabname and Dec, an int
 * Attackpower, a float Attackrange, the ints Quality, Shard and Cost, and a Vector3 Rotation.
 * TbWeapon builds these through Deserializeweaponitem and keys them by Id. Its Resolve and
 * TranslateText calls land on the empty bodies here.
 */
namespace FightGame.VelsaRia
{
public sealed class weaponitem : Bright.Config.BeanBase 
{
    public const int ID = -1053839047;

    public weaponitem(Bright.Serialization.ByteBuf _buf) 
    {
        // Id is read first and TbWeapon uses it as the dictionary key, so two records with the
        // same Id stop the table load.
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        Prefabname = _buf.ReadString();
        Dec = _buf.ReadString();
        Attackpower = _buf.ReadInt();
        // Attackrange is the only float among the numeric fields, and the other numbers are read
        // as ints.
        Attackrange = _buf.ReadFloat();
        Quality = _buf.ReadInt();
        Shard = _buf.ReadInt();
        Cost = _buf.ReadInt();
        Rotation = _buf.ReadUnityVector3();
    }

    public static weaponitem Deserializeweaponitem(Bright.Serialization.ByteBuf _buf)
    {
        return new weaponitem(_buf);
    }

    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Prefabname { get; private set; }
    public string Dec { get; private set; }
    public int Attackpower { get; private set; }
    public float Attackrange { get; private set; }
    public int Quality { get; private set; }
    public int Shard { get; private set; }
    public int Cost { get; private set; }
    public UnityEngine.Vector3 Rotation { get; private set; }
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
        + "Attackpower:" + Attackpower + ","
        + "Attackrange:" + Attackrange + ","
        + "Quality:" + Quality + ","
        + "Shard:" + Shard + ","
        + "Cost:" + Cost + ","
        + "Rotation:" + Rotation + ","
        + "}";
    }
}
}
