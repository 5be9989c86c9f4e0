/*
 * Holds one system settings entry read from a ByteBuf. It starts with three ints,
 * UnlockEquipSysLevel, UnlockMailSysLevel and SystermFrameFps. Then come five floats:
 * PlayerMoveSpeed, CameraKuozhang01, CameraKuozhang02, CameraShakeTime and CameraShakeRandonArea.
 * It has no Id field, and Resolve and TranslateText do nothing.
 */
namespace FightGame.VelsaRia
{
public sealed class systermitem : Bright.Config.BeanBase 
{
    public const int ID = 692955778;

    public systermitem(Bright.Serialization.ByteBuf _buf) 
    {
        UnlockEquipSysLevel = _buf.ReadInt();
        UnlockMailSysLevel = _buf.ReadInt();
        // The ints come first and the floats after. ReadInt and ReadFloat both advance the buffer,
        // so a float read placed before SystermFrameFps would misread every later field.
        SystermFrameFps = _buf.ReadInt();
        PlayerMoveSpeed = _buf.ReadFloat();
        CameraKuozhang01 = _buf.ReadFloat();
        CameraKuozhang02 = _buf.ReadFloat();
        // Nothing bounds the values, so a SystermFrameFps of 0 or a negative CameraShakeTime is
        // stored as read.
        CameraShakeTime = _buf.ReadFloat();
        CameraShakeRandonArea = _buf.ReadFloat();
    }

    public static systermitem Deserializesystermitem(Bright.Serialization.ByteBuf _buf)
    {
        return new systermitem(_buf);
    }

    public int UnlockEquipSysLevel { get; private set; }
    public int UnlockMailSysLevel { get; private set; }
    public int SystermFrameFps { get; private set; }
    public float PlayerMoveSpeed { get; private set; }
    public float CameraKuozhang01 { get; private set; }
    public float CameraKuozhang02 { get; private set; }
    public float CameraShakeTime { get; private set; }
    public float CameraShakeRandonArea { get; private set; }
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
        + "UnlockEquipSysLevel:" + UnlockEquipSysLevel + ","
        + "UnlockMailSysLevel:" + UnlockMailSysLevel + ","
        + "SystermFrameFps:" + SystermFrameFps + ","
        + "PlayerMoveSpeed:" + PlayerMoveSpeed + ","
        + "CameraKuozhang01:" + CameraKuozhang01 + ","
        + "CameraKuozhang02:" + CameraKuozhang02 + ","
        + "CameraShakeTime:" + CameraShakeTime + ","
        + "CameraShakeRandonArea:" + CameraShakeRandonArea + ","
        + "}";
    }
}
}
