/*
 * Holds one row of the pool table that StageAIMgr.CommonCreat finds by player level. PoolA and
 * PoolB are TbGailv row ids passed to ComputeGailv. TimesA and TimesB set how many enemies each
 * wave draws from each pool. The constructor reads five ints from the ByteBuf in declaration
 * order.
 */
using System;
using System.Collections.Generic;



namespace FightGame.VelsaRia
{
public sealed class Gailvchiitem :  Bright.Config.BeanBase 
{
    public Gailvchiitem(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        PoolA = _buf.ReadInt();
        TimesA = _buf.ReadInt();
        PoolB = _buf.ReadInt();
        TimesB = _buf.ReadInt();
    }

    public static Gailvchiitem DeserializeGailvchiitem(Bright.Serialization.ByteBuf _buf)
    {
        return new FightGame.VelsaRia.Gailvchiitem(_buf);
    }

    public int Id { get; private set; }
    public int PoolA { get; private set; }
    public int TimesA { get; private set; }
    public int PoolB { get; private set; }
    public int TimesB { get; private set; }
   
    public const int ID = 1331040936;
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
        + "PoolA:" + PoolA + ","
        + "TimesA:" + TimesA + ","
        + "PoolB:" + PoolB + ","
        + "TimesB:" + TimesB + ","
        + "}";
    }
}
}
