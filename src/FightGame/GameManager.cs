/*
 * Declares the game flow stages and small flag enums for UI clicks, revive by video and input
 * shielding, each with NONE as the zero default.
 */
using BDFramework;
using BDFramework.Core;
using FightGame;

namespace FightGame
{
    public enum GameEnum
    {
        NONE,
        INIT_GAME,
        START_GAME,
        END_GAME,
        REFRESH_GAME,
        SETTLE_GAME,

    }

    public enum ClickUI
    {
        NONE,
        CLICK,
    }

    public enum ReLifeByVideo 
    {
        NONE,
        Video,
    }

    public enum ShieldPlayerInput
    {
        NONE,
        ENABLE,
        DISENABLE,
    }

}
