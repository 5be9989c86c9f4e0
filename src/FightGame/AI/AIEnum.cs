/*
 * Declares AI logic states, animation states and AI categories, plus parameterless delegates and
 * two delegates that take a float duration.
 */
namespace FightGame.AI
{
    public enum AILogicState
    {
        Spown,
        Init,
        Move,
        BeAttack,
        Dead
    }

    public enum AnimationState
    {
        NONE,
        MOVE,
        ATTACK,
        BEATTACK,
        DEAD
    }

    public enum AIType
    {
        Player,
        Enemy,
        Prop
    }

    public delegate void StartCreatStageAI();

    public delegate void StartCreatStagePlayerAI();

    public delegate void StopCreatStageAI();

    public delegate void PlayerChiDoubleProp(float duation);

    public delegate void PlayerChiChangeProp(float duation);
}
