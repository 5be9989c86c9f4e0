/*
 * Drives a round from the menu and checks its play rules: spawning, lane movement, eating and
 * levelling, lives, touch input, the idle pause, props, combos, rush waves and the camera widening
 * at level five. EnterRound, KeepAway, Meet and Enemy are shared with RoundEndTests, and Prop is
 * used here. A test enters a round, parks the player out of the lanes when it wants only chosen
 * contacts, then moves a chosen creature or prop onto the player. Enemy and Prop poll game time
 * until a match appears, so a test waits as long as spawning takes.
 */
using System.Linq;
using BDFramework;
using BDFramework.Core;
using FightGame;
using FightGame.AI;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RoundPlayTests
    {
        const string Hud = TestGame.Canvas + "Gameing(Clone)";

        /// <summary>
        /// Fetched on each use; after a death it may be null.
        /// </summary>
        static PlayerAI Player => StageAIMgr.I.mPlayer;

        /// <summary>Menu, slot machine, its close button: a round at level 1; with a seed, the draw it fixes.</summary>
        internal static void EnterRound(int drawSeed = 0)
        {
            TestGame.BootToMenu();
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/StartBtn");
            // A seed of 0 means no draw: the slot machine is just closed after its 5.1 s, so 0 can
            // never fix a draw.
            if (drawSeed == 0)
            {
                Host.Wait(5.1f);
                TestGame.Click(Hud + "/ChoujiangPanel/CloseBtn");
            }
            else
            {
                // Seeding Unity's Random before pressing Draw makes the draw repeat; the loop then
                // polls for up to 15 s for the Game_01 scene.
                Random.InitState(drawSeed);
                TestGame.Click(Hud + "/ChoujiangPanel/DrawBtn");
                for (int i = 0; i < 30 && EngineHost.ActiveScene != "Game_01"; i++) Host.Wait(0.5f);
            }
            Host.Wait(0.6f);
            Assert.NotNull(Player);
        }

        /// <summary>Keeps the player out of the lanes, so it meets only what a test puts on it.</summary>
        internal static void KeepAway() => Player.rtf.anchoredPosition3D = new Vector3(0, 1000, 0);

        /// <summary>
        /// Polls every 0.5 s, for up to 15 s, for any spawned PropAI and fails if none comes. It
        /// then overwrites the prop's type, so the test gets the effect it asks for whatever
        /// spawned.
        /// </summary>
        static PropAI Prop(PropType type)
        {
            PropAI prop = null;
            for (int i = 0; i < 30 && prop == null; i++)
            {
                Host.Wait(0.5f);
                prop = Object.FindObjectOfType<PropAI>();
            }
            Assert.NotNull(prop);
            prop.mPropType = type;
            return prop;
        }

        /// <summary>Puts a creature or prop onto the player and lets the physics step.</summary>
        internal static void Meet(Component other)
        {
            ((RectTransform)other.transform).anchoredPosition3D = Player.rtf.anchoredPosition3D;
            Host.Wait(0.05f);
        }

        /// <summary>
        /// Looks up to ten times, 3 s apart, for an enemy that exists, still has its collider
        /// enabled and matches the predicate; after about 30 s it fails with a message.
        /// </summary>
        internal static EnemyAI Enemy(System.Func<EnemyAI, bool> which)
        {
            for (int i = 0; i < 10; i++)
            {
                var e = StageAIMgr.I.mAllEnemys.FirstOrDefault(x => x != null && x.GetComponent<BoxCollider2D>().enabled && which(x));
                if (e != null) return e;
                Host.Wait(3);
            }
            throw new Xunit.Sdk.XunitException("no such enemy came");
        }

        [Fact]
        public void AWaveSpawnsTheCountsOfItsRow()
        {
            EnterRound();
            // No creature exists right after entering; the first wave is counted at 3.2 s.
            Assert.Empty(StageAIMgr.I.mAllEnemys);
            Host.Wait(3.2f);
            var row = Config.I.GameTables.TbGailvchi.DataList.First(r => r.Id == 1);
            // The wave holds TimesA plus TimesB creatures from probability row 1, all parented
            // under FangkuaiPanel.
            Assert.Equal(row.TimesA + row.TimesB, StageAIMgr.I.mAllEnemys.Count);
            Assert.All(StageAIMgr.I.mAllEnemys, e => Assert.Equal("FangkuaiPanel", e.transform.parent.name));
        }

        [Fact]
        public void CreaturesAndPropsLeaveAtTheFarSideAt24FramesASecond()
        {
            EnterRound();
            KeepAway();
            // Camera corner images 1 and 3 give the field's left and right x.
            var corners = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>().Images;
            float left = corners[1].anchoredPosition.x, right = corners[3].anchoredPosition.x;
            // At speed 30 and 24 frames a second, each frame moves 30 / 24 = 1.25 units, which is
            // the slack allowed past each edge below.
            EngineHost.Run(30, 1f / 24);   // 1.25 units a frame at speed 30
            foreach (var go in EngineHost.AllGameObjects)
            {
                float x = ((RectTransform)go.transform).anchoredPosition.x;
                // Creatures may be up to 100 units beyond the edges plus one frame's move; props
                // only one frame's move.
                if (go.GetComponent<EnemyAI>() != null) Assert.InRange(x, left - 101.25f, right + 101.25f);
                if (go.GetComponent<PropAI>() != null) Assert.InRange(x, left - 1.25f, right + 1.25f);
            }
            // the lanes the creatures crossed keep their ends (GetSaidao picks one of a row's lanes at random)
            for (int n = 0; n < 20; n++)
                foreach (int row in new[] { 1, 2 })
                {
                    // Repeated 20 times per row because each call may return a different lane, so
                    // many lanes get sampled.
                    Assert.Equal(left, SaiDaoMgr.I.GetSaidao(row).StartPoint.x, 3);
                    Assert.Equal(right, SaiDaoMgr.I.GetSaidao(row).EndPoint.x, 3);
                }
        }

        [Fact]
        public void EatingLowerEnemiesAddsExperienceAndLevelsUpAtTheThreshold()
        {
            EnterRound();
            var first = Enemy(e => e.Life <= Player.level);
            Meet(first);
            // The first meal adds exactly the creature's Exp and does not level up yet.
            Assert.Equal(first.Exp, Player.Exp);
            Assert.Equal(1, Player.level);
            Meet(Enemy(e => e.Life <= Player.level));
            // The second meal reaches level 2's Leveluprequire; the new level shows in the stage
            // manager, the head sprite and the experience text.
            int need = Config.I.GameTables.TbSaiDao.Get(2).Leveluprequire;
            Assert.True(Player.Exp >= need);
            Assert.Equal(2, Player.level);
            Assert.Equal(2, StageAIMgr.I.CurPlayerLv);
            Assert.Equal("2(Clone)", Host.Find(Hud + "/LeftHead").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal(Player.Exp.ToString(), Host.Find(Hud + "/NowEXpr").GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void HigherEnemiesCostLivesWithInvincibilityAndDeathAtZero()
        {
            EnterRound();
            Meet(Enemy(e => e.Life == Player.level + 1));
            // Three lives at the start; a higher creature takes one.
            Assert.Equal(2, Player.Life);
            Meet(Enemy(e => e.Life == Player.level + 1));
            Assert.Equal(2, Player.Life);   // still invincible
            // After 2.1 s the invincibility is over and the next hit counts.
            Host.Wait(2.1f);
            Meet(Enemy(e => e.Life == Player.level + 1));
            Assert.Equal(1, Player.Life);
            var player = Player;
            Host.Wait(2.1f);
            Meet(Enemy(e => e.Life == player.level + 1));
            // At zero lives, the player object is gone 1.6 s later.
            Assert.Equal(0, player.Life);
            Host.Wait(1.6f);
            Assert.True(player == null);
        }

        [Fact]
        public void ADragMovesThePlayerAndTheWallStopsIt()
        {
            EnterRound();
            Vector3 start = Player.rtf.anchoredPosition3D;
            Host.Drag(540, 960, 640, 960);
            Assert.True(Player.rtf.anchoredPosition3D.x > start.x);
            // Six full-width drags push the player to the wall, so a seventh leaves x unchanged.
            for (int i = 0; i < 6; i++) Host.Drag(100, 960, 1000, 960);
            float x = Player.rtf.anchoredPosition3D.x;
            Host.Drag(100, 960, 1000, 960);
            Assert.Equal(x, Player.rtf.anchoredPosition3D.x, 3);
            var corners = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>().Images;
            // The wall lies left of corner 2's x.
            Assert.True(x < corners[2].anchoredPosition.x);
        }

        [Fact]
        public void ATouchHeldFromBeforeTheRoundDoesNotMoveThePlayer()
        {
            TestGame.BootToMenu();
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/StartBtn");
            Host.Wait(5.1f);
            // the finger comes down on the slot machine and stays down as the round starts
            Input.SetTouch(TouchPhase.Began, new Vector2(540, 960));
            Host.Wait(Host.FrameStep);
            Input.ClearTouches();
            TestGame.Click(Hud + "/ChoujiangPanel/CloseBtn");
            Host.Wait(0.6f);
            Vector3 start = Player.rtf.anchoredPosition3D;
            // These moves and the end of the held touch must not move the player, while a fresh
            // drag afterwards does.
            for (int x = 560; x <= 640; x += 20)
            {
                Input.SetTouch(TouchPhase.Moved, new Vector2(x, 960));
                Host.Wait(Host.FrameStep);
            }
            Input.SetTouch(TouchPhase.Ended, new Vector2(640, 960));
            Host.Wait(Host.FrameStep);
            Input.ClearTouches();
            Assert.Equal(start, Player.rtf.anchoredPosition3D);
            Host.Drag(540, 960, 640, 960);
            Assert.True(Player.rtf.anchoredPosition3D.x > start.x);
        }

        [Fact]
        public void FiveIdleSecondsPauseAndThePauseCloseResumes()
        {
            EnterRound();
            // A short drag starts the idle clock; at 4.5 s time still runs, and by 5.2 s it is
            // frozen.
            Host.Drag(540, 960, 560, 960);
            Host.Wait(4.5f);
            Assert.Equal(1, Time.timeScale);
            Host.Wait(0.7f);
            Assert.Equal(0, Time.timeScale);
            // the hand swings from tag1 towards tag2 while time is frozen
            Host.Wait(1);
            // The hand's x passing -250 while timeScale is 0 shows that the hand moves in frozen
            // time.
            Assert.True(((RectTransform)Host.Find(Hud + "/Pause/Hand").transform).anchoredPosition.x > -250);
            TestGame.Click(Hud + "/Pause/ContinueBtn");
            // Continue restores timeScale 1 and removes the Pause object at once.
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Host.Find(Hud + "/Pause"));
        }
    

        [Fact]
        public void RelifeRestoresThreeLivesAndTheLifeBar()
        {
            EnterRound();
            Meet(Enemy(e => e.Life == Player.level + 1));
            Assert.Equal(2, Player.Life);
            // After one lost life, ReLife brings the count back to 3 and fills the life icon.
            Meet(Prop(PropType.ReLife));
            Assert.Equal(3, Player.Life);
            Assert.Equal(1f, Player.GetComponent<TestFangkuai>().LifeIcon.fillAmount);
        }

        [Fact]
        public void DoubleScoreDoublesEveryMealForTwentySeconds()
        {
            EnterRound();
            KeepAway();
            Meet(Prop(PropType.DoubleScore));
            // The flag and DoubleObj show that the effect has started.
            Assert.True(StageAIMgr.I.DoubelProp);
            Assert.NotNull(Host.Find(Hud + "/DoubleObj"));
            int exp = Player.Exp;
            var bug = Enemy(e => e.Life <= Player.level);
            Meet(bug);
            // A meal during the effect adds twice the creature's Exp; after 20.1 s the flag is
            // off.
            Assert.Equal(exp + 2 * bug.Exp, Player.Exp);
            Host.Wait(20.1f);
            Assert.False(StageAIMgr.I.DoubelProp);
        }

        [Fact]
        public void TheBombEatsEveryEnemy()
        {
            EnterRound(1236);   // a round at level 11
            KeepAway();
            var bomb = Prop(PropType.ZhaDan);
            // The live enemies are listed before the bomb, because the bomb disables their
            // colliders.
            var enemies = StageAIMgr.I.mAllEnemys.Where(e => e.GetComponent<BoxCollider2D>().enabled).ToList();
            Assert.NotEmpty(enemies);
            int exp = Player.Exp;
            Meet(bomb);
            // The bomb adds the sum of their Exp and disables every one of those colliders.
            Assert.Equal(exp + enemies.Sum(e => e.Exp), Player.Exp);
            Assert.All(enemies, e => Assert.False(e.GetComponent<BoxCollider2D>().enabled));
        }

        [Fact]
        public void TransformMakesTheCreatureLevelTwelveForTenSecondsThenRestoresByExperience()
        {
            EnterRound();
            KeepAway();
            Meet(Prop(PropType.ToHightLevel));
            Assert.Equal(12, Player.level);
            Host.Wait(9.8f);
            Assert.Equal(12, Player.level);
            // eating during the pill gathers level 12's experience
            Player.Exp = Config.I.GameTables.TbSaiDao.DataList.First(r => r.Id == 12).Leveluprequire;
            // This passes the 10 s mark; with experience at level 12's requirement, the level
            // stays at 12 when the pill ends.
            Host.Wait(0.3f);
            // the restored level reaches the stage and the HUD, and at 12 the win timer runs
            Assert.Equal(12, Player.level);
            Assert.Equal(12, StageAIMgr.I.CurPlayerLv);
            Assert.Equal("12(Clone)", Host.Find(Hud + "/LeftHead").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // 11 s at level 12 brings the victory panel.
            Host.Wait(11);
            Assert.NotNull(Host.Find(TestGame.Canvas + "VictoryPanel(Clone)"));
        }

        [Fact]
        public void TheComboCountsMealsWithinThreeSecondsOnly()
        {
            EnterRound();
            KeepAway();
            Meet(Enemy(e => e.Life <= Player.level));
            Meet(Enemy(e => e.Life <= Player.level));
            // A 3.5 s gap ends the first combo, so the next two meals make a new combo of 2, and
            // the recorded high combo stays 2 rather than 4.
            Host.Wait(3.5f);
            Meet(Enemy(e => e.Life <= Player.level));
            Meet(Enemy(e => e.Life <= Player.level));
            Assert.Equal(2, StageAIMgr.I.ComboChi);
            Assert.Equal(2, Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerHightCombe);
        }

        [Fact]
        public void ARushSendsHalfSecondWavesForFiveSeconds()
        {
            EnterRound();
            KeepAway();
            AudioSource.PlayedLog.Clear();
            // 67 s of play reaches a rush; half-second waves over five seconds play Insecttide up
            // to ten times, and the range admits 9 or 10.
            Host.Wait(67);
            int waves = AudioSource.PlayedLog.Count(n => n == "Insecttide");
            Assert.InRange(waves, 9, 10);
        }
    

        [Fact]
        public void ReachingLevelFiveWidensTheCameraAndRebuildsTheLanes()
        {
            EnterRound(46);   // a round at level 4
            KeepAway();
            // Corner image 1's y before the widening.
            float top = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>().Images[1].anchoredPosition.y;
            AudioSource.PlayedLog.Clear();
            while (Player.level < 5) Meet(Enemy(e => e.Life <= Player.level));
            Host.Wait(0.5f);
            // Half a second after reaching level 5, the camera z equals CameraKuozhang01,
            // fivelevel has played and kuozhangState is back to NONE.
            Assert.Equal(Config.I.GameTables.TbSystermSet.CameraKuozhang01, Camera.main.transform.position.z, 3);
            Assert.Contains("fivelevel", AudioSource.PlayedLog);
            Assert.Equal(CameraKuozhangState.NONE, GameState.kuozhangState);
            // Corner 1's y rising shows the view widened; then, among 40 random lane draws for row
            // 1, at least one start must lie above the old top.
            float wider = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>().Images[1].anchoredPosition.y;
            Assert.True(wider > top);
            // the lanes now reach into the widened field
            Assert.Contains(Enumerable.Range(0, 40), n => SaiDaoMgr.I.GetSaidao(1).StartPoint.y > top);
        }
    }
}
