/*
 * Holds one row of a stage table, read in sequence from a Bright ByteBuf. The row has an Id, two
 * strings, a run of integer settings, a list of ints in AIList and three trailing integer
 * modifiers. TbStage calls DeserializeStage for each row and keys the result by Id. Resolve and
 * TranslateText have empty bodies, so the row is complete once the constructor returns.
 */
namespace FightGame.VelsaRia
{
/// <summary>
/// 关卡配置表
/// </summary>
public sealed class Stage :  Bright.Config.BeanBase 
{
    public const int ID = 1790595732;

    /// <summary>
    /// Field order here is the wire order. AIList sits between Boxkeyget and Lifemod, so the whole
    /// list must be consumed before Lifemod is read.
    /// </summary>
    public Stage(Bright.Serialization.ByteBuf _buf) 
    {
        Id = _buf.ReadInt();
        Name = _buf.ReadString();
        Scenename = _buf.ReadString();
        Spownainum = _buf.ReadInt();
        Propitem = _buf.ReadString();
        Stagewin = _buf.ReadInt();
        Stagelose = _buf.ReadInt();
        Pointwin = _buf.ReadInt();
        Xpwin = _buf.ReadInt();
        Boxkeyget = _buf.ReadInt();
        {int n = System.Math.Min(_buf.ReadSize(), _buf.Size);AIList = new System.Collections.Generic.List<int>(n);for(var i = 0 ; i < n ; i++) {int _e;  _e = _buf.ReadInt(); AIList.Add(_e);}}
        // The AIList block just above reads a count, takes the smaller of that count and
        // _buf.Size, and then reads that many ints. For a count of 3 with a Size of 40, n is 3 and
        // three ints are read. Lifemod is the first int read after those elements.
        Lifemod = _buf.ReadInt();
        Liferegenmod = _buf.ReadInt();
        Attackmod = _buf.ReadInt();
    }

    public static Stage DeserializeStage(Bright.Serialization.ByteBuf _buf)
    {
        return new FightGame.VelsaRia.Stage(_buf);
    }

    /// <summary>
    /// 关卡ID
    /// </summary>
    public int Id { get; private set; }
    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 场景
    /// </summary>
    public string Scenename { get; private set; }
    /// <summary>
    /// AI初始数量
    /// </summary>
    public int Spownainum { get; private set; }
    /// <summary>
    /// 道具
    /// </summary>
    public string Propitem { get; private set; }
    /// <summary>
    /// 胜利体力奖励
    /// </summary>
    public int Stagewin { get; private set; }
    /// <summary>
    /// 失败安慰体力奖励
    /// </summary>
    public int Stagelose { get; private set; }
    /// <summary>
    /// 胜利增加分数
    /// </summary>
    public int Pointwin { get; private set; }
    /// <summary>
    /// 胜利经验奖励
    /// </summary>
    public int Xpwin { get; private set; }
    /// <summary>
    /// 击杀获得钥匙
    /// </summary>
    public int Boxkeyget { get; private set; }
    /// <summary>
    /// AI列表
    /// </summary>
    public System.Collections.Generic.List<int> AIList { get; private set; }
    /// <summary>
    /// 寿命修正
    /// </summary>
    public int Lifemod { get; private set; }
    /// <summary>
    /// 寿命再生速度修正
    /// </summary>
    public int Liferegenmod { get; private set; }
    /// <summary>
    /// 攻击力修正
    /// </summary>
    public int Attackmod { get; private set; }

    public override int GetTypeId() => ID;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public override string ToString()
    {
        // AIList is formatted through Bright.Common.StringUtil.CollectionToString instead of the
        // default List ToString. Every field, the last one included, is followed by a comma.
        return "{ "
        + "Id" + ":" + Id + ","
        + "Name" + ":" + Name + ","
        + "Scenename" + ":" + Scenename + ","
        + "Spownainum" + ":" + Spownainum + ","
        + "Propitem" + ":" + Propitem + ","
        + "Stagewin" + ":" + Stagewin + ","
        + "Stagelose" + ":" + Stagelose + ","
        + "Pointwin" + ":" + Pointwin + ","
        + "Xpwin" + ":" + Xpwin + ","
        + "Boxkeyget" + ":" + Boxkeyget + ","
        + "AIList" + ":" + Bright.Common.StringUtil.CollectionToString(AIList) + ","
        + "Lifemod" + ":" + Lifemod + ","
        + "Liferegenmod" + ":" + Liferegenmod + ","
        + "Attackmod" + ":" + Attackmod + ","
        + "}";
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }
}
}
