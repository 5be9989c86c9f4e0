using System.IO;
using Player;
using UnityEngine;

namespace Tests
{
    /// <summary>Boots the game in the host on a fresh world and its own save folder.</summary>
    static class TestGame
    {
        public const string Canvas = "GameWorld/CommonCanvas/";

        public static string NewSaveDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Boots and waits for the main menu (splash 4 s).</summary>
        public static string BootToMenu(string saveDir = null)
        {
            saveDir ??= NewSaveDir();
            // a fresh process starts with the game's static state at its defaults
            FightGame.GameState.State = default;
            FightGame.GameState.m_ClickUI = default;
            FightGame.GameState.kuozhangState = default;
            FightGame.GameState.reLifeByVideo = default;
            Gameing.IsPause = false;
            Random.InitState(1);
            Host.Boot(saveDir);
            Host.Wait(5);
            return saveDir;
        }

        public static void Click(string path)
        {
            Xunit.Assert.True(Host.Click(path), "no active object " + path);
        }
    }
}
