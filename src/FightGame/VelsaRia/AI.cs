/*
 * Holds one row of a unit stats config table. The constructor reads it from a Bright ByteBuf in a
 * fixed order: an int id, a string name, then eight floats. Fields carry no tags, so the read
 * order must match the written order; swapping two reads shifts every later value. DeserializeAI
 * is the static entry point. GetTypeId returns the ID constant, and ToString lists all ten fields.
 * Resolve and TranslateText do nothing for this type.
 */
using System;
using System.Collections.Generic;



namespace FightGame.VelsaRia
{
public sealed class AI :  Bright.Config.BeanBase 
{
    public AI(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        Movespeed = _buf.ReadFloat();
        Life = _buf.ReadFloat();
        Liferegen = _buf.ReadFloat();
        Attack = _buf.ReadFloat();
        Attackspeed = _buf.ReadFloat();
        Dizzinesscd = _buf.ReadFloat();
        Controlcd = _buf.ReadFloat();
        Attackdistance = _buf.ReadFloat();
    }

    public static AI DeserializeAI(Bright.Serialization.ByteBuf _buf)
    {
        return new FightGame.VelsaRia.AI(_buf);
    }

    /// <summary>
    /// id
    /// </summary>
    public int Id { get; private set; }
    /// <summary>
    /// 名字
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 移动速度
    /// </summary>
    public float Movespeed { get; private set; }
    /// <summary>
    /// 生命值
    /// </summary>
    public float Life { get; private set; }
    /// <summary>
    /// 生命回复
    /// </summary>
    public float Liferegen { get; private set; }
    /// <summary>
    /// 攻击值
    /// </summary>
    public float Attack { get; private set; }
    /// <summary>
    /// 攻击速度
    /// </summary>
    public float Attackspeed { get; private set; }
    /// <summary>
    /// 眩晕cd
    /// </summary>
    public float Dizzinesscd { get; private set; }
    /// <summary>
    /// 失控cd
    /// </summary>
    public float Controlcd { get; private set; }
    /// <summary>
    /// 攻击距离
    /// </summary>
    public float Attackdistance { get; private set; }
   
    public const int ID = -1913220046;
    public override int GetTypeId() => ID;

    public  void Resolve(Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "Name:" + Name + ","
        + "Movespeed:" + Movespeed + ","
        + "Life:" + Life + ","
        + "Liferegen:" + Liferegen + ","
        + "Attack:" + Attack + ","
        + "Attackspeed:" + Attackspeed + ","
        + "Dizzinesscd:" + Dizzinesscd + ","
        + "Controlcd:" + Controlcd + ","
        + "Attackdistance:" + Attackdistance + ","
        + "}";
    }
}
}
