/*
 * Wraps a single uiparamitem row read from a Bright ByteBuf and exposes its float values as
 * properties that read straight from that row on every access. Resolve and TranslateText pass
 * through to the same row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbUIParam
{
    private readonly uiparamitem _data;
    
    public TbUIParam(Bright.Serialization.ByteBuf _buf)
    {
        // A row count other than one, zero included, throws SerializationException. The row is
        // read only when the count is exactly one.
        if(_buf.ReadSize() != 1) throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        _data = uiparamitem.Deserializeuiparamitem(_buf);
    }

    /// <summary>
    /// Each property reads the row's matching member, and TbUIParam keeps no copies of these
    /// values.
    /// </summary>
    public float BoomFly => _data.BoomFly;
    public float AFtBoom => _data.AFtBoom;
    public float FlyToPlayer => _data.FlyToPlayer;
    public float UPScore => _data.UPScore;
    public float BeforeScaleBig => _data.BeforeScaleBig;
    public float ScaleBigPlayer => _data.ScaleBigPlayer;
    public float BeforeUpRank => _data.BeforeUpRank;
    public float UpRank => _data.UpRank;
    public float BeforeScaleSmall => _data.BeforeScaleSmall;
    public float ScaleSmallPlayer => _data.ScaleSmallPlayer;
    public float BoomCount => _data.BoomCount;
    public float Hight => _data.Hight;
    public float Width => _data.Width;
    public float ScaleMultiple => _data.ScaleMultiple;
    public float Width1 => _data.Width1;
    public float Height1 => _data.Height1;
    public float WidthScale1 => _data.WidthScale1;
    public float HeightScale1 => _data.HeightScale1;
    public float WidthScale2 => _data.WidthScale2;
    public float HeightScale2 => _data.HeightScale2;
        
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    } 
}
}
