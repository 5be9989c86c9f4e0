/*
 * Boots the game through TestGame to the main menu and checks the resulting state: the active
 * scene, the initialised managers, the tables loaded from the shipped files, and the menu's hand
 * hint moving over time. It also checks that the sound toggle, clicked through the menu, is kept
 * with the other player data across a quit and a reboot from the same save location.
 */
using BDFramework;
using BDFramework.Core;
using FightGame;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BootTests
    {
        /// <summary>
        /// The path to the menu panel under the canvas; "(Clone)" is the name given to an
        /// instantiated panel.
        /// </summary>
        const string Menu = TestGame.Canvas + "GameUIPanel(Clone)";

        [Fact]
        public void BootReachesTheMainMenuWithManagersInitialised()
        {
            TestGame.BootToMenu();
            Assert.NotNull(Host.Find(Menu));
            Assert.Null(Host.Find(TestGame.Canvas + "SplashUIPanel(Clone)"));
            Assert.Equal("MainUI", EngineHost.ActiveScene);
            Assert.NotNull(Config.I.GameTables);
            Assert.NotNull(Archive.I.GetArchive<PlayerArchive>());
            Assert.NotNull(UI.I.GetUI(UIName.GameUIPanel));
            // the hand hint is tweened between its tags on the frames
            var hand = Host.Find(Menu + "/Hand").transform.localPosition;
            // Lets 0.3 seconds of frames run so the tween has visibly moved the hand away from
            // where it started.
            Host.Wait(0.3f);
            Assert.NotEqual(hand, Host.Find(Menu + "/Hand").transform.localPosition);
        }

        [Fact]
        public void TablesLoadFromTheShippedFiles()
        {
            TestGame.BootToMenu();
            var tables = Config.I.GameTables;
            Assert.Equal(12, tables.TbSaiDao.DataList.Count);
            var lv2 = tables.TbSaiDao.Get(2);
            Assert.Equal(2, lv2.Id);
            Assert.Equal(10, lv2.Leveluprequire);
            Assert.Equal("CaveCaterpillar", lv2.Prefabname);
            Assert.Equal(-150f, tables.TbSystermSet.CameraKuozhang01);
        }

        [Fact]
        public void SoundToggleMutesShowsItsMarkAndPersistsAcrossARestart()
        {
            // BootToMenu returns the save location. It is passed back in the second boot so that
            // boot reads the same saves.
            string saves = TestGame.BootToMenu();
            var sound = Sound.I;
            TestGame.Click(Menu + "/SetBtn");
            TestGame.Click(Menu + "/SetDropdown/Sound");
            Assert.NotNull(Host.Find(Menu + "/SetDropdown/Sound/No"));
            Assert.True(Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerSetSound);
            // One click on Sound sets the saved flag, shows the No mark and silences the first
            // AudioSource.
            Assert.Equal(0f, sound.GetComponents<AudioSource>()[0].volume);
            // closing and reopening the dropdown shows the mark of the saved setting
            TestGame.Click(Menu + "/SetBtn");
            TestGame.Click(Menu + "/SetBtn");
            Assert.NotNull(Host.Find(Menu + "/SetDropdown/Sound/No"));
            // The gold count is changed only in memory before Host.Quit. Finding 1234 after the
            // reboot shows that quitting writes the archive.
            Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayGoldNum = 1234;
            Host.Quit();

            TestGame.BootToMenu(saves);
            var data = Archive.I.GetArchive<PlayerArchive>().m_PlayerData;
            Assert.True(data.PlayerSetSound);
            Assert.Equal(1234, data.PlayGoldNum);
        }
    }
}
