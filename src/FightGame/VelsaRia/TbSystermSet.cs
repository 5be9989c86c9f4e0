/*
 * Wraps a single systermitem row read from a Bright ByteBuf. Its settings are exposed as read-only
 * properties that forward to that row. Resolve and TranslateText delegate to the same row.
 */
namespace FightGame.VelsaRia
{
public sealed class TbSystermSet
{
    private readonly systermitem _data;
    
    public TbSystermSet(Bright.Serialization.ByteBuf _buf)
    {
        // The buffer must declare exactly one row. Any other count, zero included, throws
        // SerializationException before the row is read.
        if(_buf.ReadSize() != 1) throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        _data = systermitem.Deserializesystermitem(_buf);
    }

    public int UnlockEquipSysLevel => _data.UnlockEquipSysLevel;
    public int UnlockMailSysLevel => _data.UnlockMailSysLevel;
    public int SystermFrameFps => _data.SystermFrameFps;
    public float PlayerMoveSpeed => _data.PlayerMoveSpeed;
    public float CameraKuozhang01 => _data.CameraKuozhang01;
    public float CameraKuozhang02 => _data.CameraKuozhang02;
    public float CameraShakeTime => _data.CameraShakeTime;
    public float CameraShakeRandonArea => _data.CameraShakeRandonArea;
        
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
