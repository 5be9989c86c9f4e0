/*
 * Declares game-side animation states, side and camera state enums, and event delegates for player
 * wins, deaths, experience, revives, life, props and level changes.
 */
namespace FightGame
{
    public enum AnimationState
    {
        NONE,
        IDLE,
        STANDtOFIGHT,
        FIGHT,
        THROW,
        BEHIT,
        DYING
    }

    public enum EnemyType
    {
        PLAYER,
        ENEMY
    }

    public enum CameraKuozhangState
    {
        NONE,
        START,
        COMPLETED,
    }

    public delegate void PlayerWin();
    
    public delegate void PlayerDead();

    public delegate void PlayerDeafted();

    /// <summary>
    /// The handler receives both the amount just added and the resulting total, so it does not need
    /// to keep the previous value itself.
    /// </summary>
    public delegate void PlayerExpChange(int addexp, int curexp);
    
    public delegate void PlayerReLife(bool sucess);

    public delegate void PlayerLifeDires(int num, int reducenum);
    
    public delegate void PlayerChiProp(int propid);

    public delegate void PlayerUserMoveCompletd();
    
    public delegate void PlayerLvChange(int lv);

}
