using BDFramework;
using BDFramework.Core;
using FightGame;
using FightGame.AI;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RoundStartTests
    {
        const string Hud = TestGame.Canvas + "Gameing(Clone)";

        static void OpenSlotMachine()
        {
            TestGame.BootToMenu();
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/StartBtn");
            Assert.NotNull(Host.Find(Hud + "/ChoujiangPanel"));
        }

        [Fact]
        public void ADrawnTripleStartsTheRoundAtItsLevel()
        {
            OpenSlotMachine();
            var panel = (RectTransform)Host.Find(Hud + "/ChoujiangPanel").transform;
            Vector2 panelSize = panel.sizeDelta;
            Host.Wait(2);
            var items = Host.Find(Hud + "/ChoujiangPanel/Items").transform;
            Assert.True(items.childCount >= 2);
            // each spawned creature is sized by its row, the slot machine keeps its size
            var item = items.GetChild(1).GetComponent<InsMove>();
            Assert.Equal(item.Icon.sizeDelta, ((RectTransform)item.transform).sizeDelta);
            Assert.Equal(panelSize, panel.sizeDelta);
            // seed 46 makes DrawFun's three results a mapped triple (9, 3, 11): level 4
            Random.InitState(46);
            TestGame.Click(Hud + "/ChoujiangPanel/DrawBtn");
            // the reels stop in order on the drawn images (a few seconds, by where they stand), 2 s later the round loads
            for (int i = 0; i < 30 && EngineHost.ActiveScene != "Game_01"; i++) Host.Wait(0.5f);
            Host.Wait(1);
            Assert.Equal("Game_01", EngineHost.ActiveScene);
            Assert.Equal(4, Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerLevelOpenGame);
            Assert.Null(Host.Find(Hud + "/ChoujiangPanel"));
            Assert.NotNull(Host.Find(Hud));
            Assert.Equal(GameEnum.START_GAME, GameState.State);
            Assert.Equal(4, StageAIMgr.I.CurPlayerLv);
            // the start level reaches the HUD heads and the saved level
            Assert.Equal(4, Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerLevel);
            Assert.Equal("4(Clone)", Host.Find(Hud + "/LeftHead").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.NotNull(StageAIMgr.I.mPlayer);

            // a round drawn at 12 (seed 127 draws 0, 0, 6) is won when the creature lasts 10 s
            RoundPlayTests.EnterRound(127);
            RoundPlayTests.KeepAway();
            Host.Wait(11);
            Assert.NotNull(Host.Find(TestGame.Canvas + "VictoryPanel(Clone)"));
        }

        [Fact]
        public void CloseEntersTheRoundAtLevelOne()
        {
            OpenSlotMachine();
            Assert.Null(Host.Find(Hud + "/ChoujiangPanel/CloseBtn"));
            Host.Wait(5.1f);
            TestGame.Click(Hud + "/ChoujiangPanel/CloseBtn");
            Host.Wait(1);
            Assert.Equal("Game_01", EngineHost.ActiveScene);
            Assert.Equal(1, StageAIMgr.I.CurPlayerLv);
            Assert.NotNull(StageAIMgr.I.mPlayer);
        }
    

        [Fact]
        public void LanesAreLaidOutFromTheCameraCornersByTheTableHeights()
        {
            RoundPlayTests.EnterRound();
            var corners = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>().Images;
            // the corner images sit at the field's corners as the camera sees the panel's plane
            float halfH = -Scenes.CameraZ * Mathf.Tan(30 * Mathf.Deg2Rad);
            Assert.Equal(halfH, corners[1].anchoredPosition.y, 2);
            Assert.Equal(-halfH * Camera.main.aspect, corners[1].anchoredPosition.x, 2);
            Assert.Equal(-halfH, corners[3].anchoredPosition.y, 2);
            foreach (var row in Config.I.GameTables.TbSaiDao.DataList)
            {
                for (int n = 0; n < 20; n++)
                {
                    var lane = SaiDaoMgr.I.GetSaidao(row.Id);
                    float rows = (halfH - lane.StartPoint.y) / row.Height;
                    Assert.Equal(System.MathF.Round(rows), rows, 3);
                    Assert.InRange(rows, 1, 2 * halfH / row.Height);
                    Assert.Equal(corners[1].anchoredPosition.x, lane.StartPoint.x, 3);
                }
            }
        }
    }
}
