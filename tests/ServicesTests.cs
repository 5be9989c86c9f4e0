/*
 * Exercises the game's services after TestGame.BootToMenu gives each test a fresh save folder:
 * timers driven by a clock the test sets by hand, stage progress, effects, the object pool, JSON
 * readers, the UI manager, the notch offset, SDK calls recorded on the Android bridge, the login
 * day boundary and tag-switched logging. Tests that check persistence quit the host and boot again
 * on the same folder, so the second boot reads the archives the first one wrote. Log checks depend
 * on CaptureLog being called before the action whose message they expect.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.MelneTec;
using BDFramework;
using BDFramework.Core;
using FightGame;
using Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Subscribes to Application.logMessageReceived and returns a list that, from then on,
        /// collects the text of every logged message; stack traces and log types are dropped.
        /// </summary>
        static List<string> CaptureLog()
        {
            var lines = new List<string>();
            Application.logMessageReceived += (m, s, t) => lines.Add(m);
            return lines;
        }

        [Fact]
        public void TimersFireOnTheirClockWithTheirParameters()
        {
            TestGame.BootToMenu();
            // The start time is read before the clock is frozen, and every later time is set as an
            // offset from it in milliseconds.
            double t0 = Timee.I.GetCurTime();
            // the clock then moves only when set, as with a server time
            BDCurrentTime.IsNetTime = true;
            var seconds = new List<object>();
            object[] done = null;
            int countdown = 0, loops = 0, removedFired = 0;
            // A three-second timer that ticks by second and passes pa2 to both callbacks: each
            // tick adds the value 7, and completion hands over the whole array.
            Timee.I.AddTimer(3, invokeType: InvokeType.BySecond, paramType: ParamType.Have, pa2: new object[] { 7 },
                CompletedPaEvent: a => done = a, SecondPaEvent: p => seconds.Add(p));
            Timee.I.AddTimer(2, CompletedEvent: () => countdown++);
            // LoopCountDown restarts after each completion, so a one-second loop fires once per
            // clock second: four times over the four steps.
            Timee.I.AddTimer(1, TimerType.LoopCountDown, CompletedEvent: () => loops++);
            // AddTimer returns the id that RemoveTimer takes; because the timer is removed before
            // any tick, its callback never runs.
            Timee.I.RemoveTimer(Timee.I.AddTimer(1, CompletedEvent: () => removedFired++));
            // the clock passes each whole second half way through a second of frames
            for (int s = 1; s <= 4; s++)
            {
                Host.Wait(0.5f);
                BDCurrentTime.SetCurrentTime(t0 + s * 1000);
                Host.Wait(0.5f);
            }
            // ticks at 1 s and 2 s of frames, one more at the end (3 s on the clock)
            Assert.Equal(new object[] { 7, 7, 7 }, seconds);
            Assert.Equal(new object[] { 7 }, done);
            // The two-second countdown completes at t0 + 2000 and, not being a loop, fires only
            // once.
            Assert.Equal(1, countdown);
            Assert.Equal(4, loops);
            Assert.Equal(0, removedFired);
            // ClearTimer drops every remaining timer, the loop included: after moving the clock
            // nine seconds ahead and waiting, the loop count stays at 4.
            Timee.I.ClearTimer();
            BDCurrentTime.SetCurrentTime(t0 + 9000);
            Host.Wait(1);
            Assert.Equal(4, loops);
        }

        [Fact]
        public void ATimerCallbackMayAddAndRemoveTimers()
        {
            TestGame.BootToMenu();
            double t0 = Timee.I.GetCurTime();
            BDCurrentTime.IsNetTime = true;
            int first = 0, chained = 0, loops = 0, loopId = 0;
            // The callback adds a new timer while timers are being run; it is due one second after
            // the step that fired it (t0 + 2000), so chained ends at 1 by t0 + 4000.
            Timee.I.AddTimer(1, CompletedEvent: () => { first++; Timee.I.AddTimer(1, CompletedEvent: () => chained++); });
            // The lambda reads loopId when it runs, after AddTimer has returned and the id is
            // stored, so the loop removes itself on its second firing and stays at 2 through the
            // later steps.
            loopId = Timee.I.AddTimer(1, TimerType.LoopCountDown, CompletedEvent: () => { if (++loops == 2) Timee.I.RemoveTimer(loopId); });
            for (int s = 1; s <= 4; s++)
            {
                // Unlike the test above, the clock is set before each wait, so each step's timers
                // fire within that step's frames.
                BDCurrentTime.SetCurrentTime(t0 + s * 1000);
                Host.Wait(0.5f);
            }
            Assert.Equal(1, first);
            Assert.Equal(1, chained);
            Assert.Equal(2, loops);
        }

        [Fact]
        public void StagesAdvanceOnAWinPersistAndRestoreTheirEnemiesOnALoss()
        {
            string saves = TestGame.BootToMenu();
            // A fresh save starts at the stage whose config id is 0.
            Assert.Equal(0, Config.I.CurStage.Config.id);
            // A win marks the current stage as cleared (TongGuan), stores the next stage index in
            // the save and makes stage 1 current.
            Config.I.UpdateNextStage(true);
            Assert.Equal(1, Archive.I.GetArchive<PlayerArchive>().m_PlayerData.StageId);
            Assert.True(Config.I.AllStages[0].TongGuan);
            Assert.Same(Config.I.AllStages[1], Config.I.CurStage);
            Host.Quit();

            // Rebooting on the same folder rebuilds AllStages from the stage table and the saved
            // progress.
            TestGame.BootToMenu(saves);
            var stages = Config.I.AllStages;
            Assert.Equal(Config.I.GameTables.TbStage.DataList.Count, stages.Count);
            // Comparing with a two-element sequence also requires exactly two stages, with only
            // the first one cleared.
            Assert.Equal(new[] { true, false }, stages.Select(s => s.TongGuan));
            Assert.Same(stages[1], Config.I.CurStage);
            Assert.Equal("Game_02", Config.I.CurStage.Config.SceneName);
            // Zeroing EnemyNum and then losing shows that a loss reloads the enemy count from
            // Spownainum in row 1 of the stage table.
            Config.I.CurStage.Config.EnemyNum = 0;
            Config.I.UpdateNextStage(false);
            Assert.Equal(Config.I.GameTables.TbStage.Get(1).Spownainum, Config.I.CurStage.Config.EnemyNum);
        }

        [Fact]
        public void EffectsArePlacedByTheirRowAndRemovedAfterTheirTimeInARound()
        {
            TestGame.BootToMenu();
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/StartBtn");
            // The slot machine's close button is clicked after a five-second wait; closing it
            // enters the round.
            Host.Wait(5.1f);
            TestGame.Click(TestGame.Canvas + "Gameing(Clone)/ChoujiangPanel/CloseBtn");
            Host.Wait(1);
            Assert.Equal(GameEnum.START_GAME, GameState.State);
            // The log is captured only after the round is entered, so the checks see just the
            // messages from the effect calls below.
            var log = CaptureLog();
            var parent = new GameObject("Fx").transform;
            parent.position = new Vector3(5, 0, 0);
            Effect.I.Play(1, parent, new Vector3(1, 2, 0));   // local, at the given position, 1 s
            Effect.I.Play(2, parent);                          // world, at the row's position, 2 s
            // Id 99 has no config row: it logs the Tag_Main message and creates no child, which
            // leaves two children.
            Effect.I.Play(99, parent);
            Assert.Contains("<Tag_Main>:请求播放的特效没有找到配置id！！！", log);
            Assert.Equal(2, parent.childCount);
            var eat = parent.Find("Eff_Eat(Clone)");
            var up = parent.Find("Eff_Upgrade(Clone)");
            Assert.Equal(new Vector3(1, 2, 0), eat.localPosition);
            // Effect 2 ignores the parent's position (5, 0, 0): its world position, its z rotation
            // of 90 and its scale of 2 come from its row.
            Assert.Equal(new Vector3(0, 2, 0), up.position);
            Assert.Equal(90f, up.localEulerAngles.z, 3);
            Assert.Equal(new Vector3(2, 2, 2), up.localScale);
            Host.Wait(1.1f);
            // Unity's overloaded == makes destroyed objects equal to null, so these checks use ==
            // null instead of Assert.Null; the eat effect lives 1 s and the upgrade effect 2 s in
            // total.
            Assert.True(eat == null);
            Assert.False(up == null);
            Host.Wait(1);
            Assert.True(up == null);
        }

        [Fact]
        public void PoolStartsItsTrapsAndStopDestroysAndEmptiesItsLists()
        {
            TestGame.BootToMenu();
            var pool = Pool.I;
            var traps = new[] { new GameObject("trap1").AddComponent<Trap>(), new GameObject("trap2").AddComponent<Trap>() };
            var enemies = new[] { new GameObject("e1"), new GameObject("e2") };
            pool.Traps.AddRange(traps.Select(t => t.gameObject));
            pool.Enemys.AddRange(enemies);
            pool.PlayerGb = new GameObject("player");
            // StartGame sets the StartGame flag on the Trap component of every object in Traps.
            pool.StartGame();
            Assert.All(traps, t => Assert.True(t.StartGame));
            // the lists are emptied, then replaced, so a list taken before stays empty
            var trapList = pool.Traps;
            var enemyList = pool.Enemys;
            pool.StopGame();
            // Unity finishes destroying objects at the end of the frame, so one frame step passes
            // before they are checked.
            Host.Wait(Host.FrameStep);
            Assert.All(enemies.Concat(traps.Select(t => t.gameObject)).Append(pool.PlayerGb), g => Assert.True(g == null));
            Assert.Empty(trapList);
            Assert.Empty(enemyList);
        }

        [Fact]
        public void JsonReadsFromResourcesTextAndStreamingAssets()
        {
            TestGame.BootToMenu();
            // ReadJsonFromResPath parses the resource named by its argument, and ReadJsonFromStr
            // parses the given text.
            Assert.Equal("UIAsset", (string)Jsonn.I.ReadJsonFromResPath("AssetPath")["AssetPath"][0]["name"]);
            Assert.Equal(3, (int)Jsonn.I.ReadJsonFromStr("{\"a\":[1,2,3]}")["a"][2]);
            string dir = TestGame.NewSaveDir();
            Directory.CreateDirectory(Path.Combine(dir, "VelsaRia"));
            File.WriteAllText(Path.Combine(dir, "VelsaRia", "jMoney.json"), "{\"gold\":250}");
            // ReadJsonFromSSPath reads VelsaRia/jMoney.json under streamingAssetsPath, so the file
            // is written to the temp folder and the path is pointed there; finally resets the path
            // even when the assertion fails.
            Application.streamingAssetsPath = dir;
            try { Assert.Equal(250, (int)Jsonn.I.ReadJsonFromSSPath()["gold"]); }
            finally { Application.streamingAssetsPath = null; }
        }

        [Fact]
        public void UIManagerShowsClosesAndFindsPanels()
        {
            TestGame.BootToMenu();
            // GetUI returns a panel whether or not it is shown, while NONE yields no panel.
            var menu = UI.I.GetUI(UIName.GameUIPanel).gameObject;
            var shop = UI.I.GetUI(UIName.ShopUI).gameObject;
            Assert.Null(UI.I.GetUI(UIName.NONE));
            Assert.False(shop.activeSelf);
            UI.I.ShowUI(UIName.ShopUI);
            Assert.True(shop.activeSelf);
            UI.I.CloseUI(UIName.ShopUI);
            Assert.False(shop.activeSelf);
            // CloseAllUI deactivates every panel, the menu included.
            UI.I.CloseAllUI();
            Assert.False(menu.activeSelf);
        }

        [Fact]
        public void OnANotchedDeviceEveryPanelTopIsLowered()
        {
            // Host.Boot is used instead of BootToMenu so that the flag can be set before the
            // panels exist.
            Host.Boot(TestGame.NewSaveDir());
            Host.Wait(0.1f);   // the boot objects exist; the panels are built after 0.3 s
            SDK.I.IsDeviceBang = true;
            Host.Wait(5);
            // Every enum value but the first has a panel, twelve in all, and each panel's top edge
            // is set 80 units down.
            var panels = System.Enum.GetValues<UIName>().Skip(1).Select(n => (RectTransform)UI.I.GetUI(n).transform).ToList();
            Assert.Equal(12, panels.Count);
            Assert.All(panels, p => Assert.Equal(-80f, p.offsetMax.y));
        }

        [Fact]
        public void AdsAndAnalyticsReachTheAndroidActivity()
        {
            TestGame.BootToMenu();
            // ResetRecording drops the calls made during boot, so only the calls below are
            // compared.
            AndroidJavaObject.ResetRecording();
            SDK.I.ShowBannerAd();
            SDK.I.HideBannerAd();
            SDK.I.ShowInsertAd();
            SDK.I.ShowFullScreenAd();
            bool? rewarded = null;
            // HandleShowReawrdResult(true) delivers the platform's answer and runs the callback
            // given to ShowRewardedAd.
            SDK.I.AdsEx.ShowRewardedAd(r => rewarded = r);
            SDK.I.AdsEx.HandleShowReawrdResult(true);
            UmManager.sendUmEvent("StartGame", new Dictionary<string, string> { { "level", "3" } });
            // Each ad call reaches the activity as callJava with its command name as the first
            // argument; the analytics event goes as sendEvent with one JSON string that holds
            // eventId and the dictionary's entries.
            var calls = AndroidJavaObject.Calls.Where(c => c.Target == "com.unity3d.player.UnityPlayer.currentActivity").ToList();
            Assert.Equal(new[] { "ShowBanner", "HideBanner", "ShowInsert", "ShowFullScreen", "ShowRewarVideoAd" },
                calls.Where(c => c.Method == "callJava").Select(c => (string)c.Args[0]));
            Assert.True(rewarded);
            var ev = LitJson.JsonMapper.ToObject((string)calls.Single(c => c.Method == "sendEvent").Args[0]);
            Assert.Equal("StartGame", (string)ev["eventId"]);
            Assert.Equal("3", (string)ev["level"]);
        }

        [Fact]
        public void ALoginAfterMidnightIsMarkedAndTheSameDayIsNot()
        {
            string saves = TestGame.NewSaveDir();
            // The time from 1970 to the start of today in milliseconds, the unit the login archive
            // stores.
            double today = (System.DateTime.Today - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
            Directory.CreateDirectory(Path.Combine(saves, "Archives"));
            // saved yesterday: its boundary was this midnight
            File.WriteAllText(Path.Combine(saves, "Archives", "LoginTimeArchive.json"), LitJson.JsonMapper.ToJson(
                new LoginTimeData { LastDayOutTime = today, CurLoginTime = today - 3600000 }));
            // This boot finds the saved boundary already passed, so it marks the login as spanning
            // midnight and moves the boundary one day on (86400000 ms).
            TestGame.BootToMenu(saves);
            var login = Archive.I.GetArchive<LoginTimeArchive>().m_LoginTimeData;
            Assert.True(login.IsSpanZeroHourInThisLogin);
            Assert.Equal(today + 86400000, login.LastDayOutTime);
            Host.Quit();

            // A second boot on the same day finds the new boundary still ahead, so the flag is
            // false and the boundary stays.
            TestGame.BootToMenu(saves);
            login = Archive.I.GetArchive<LoginTimeArchive>().m_LoginTimeData;
            Assert.False(login.IsSpanZeroHourInThisLogin);
            Assert.Equal(today + 86400000, login.LastDayOutTime);
        }

        [Fact]
        public void BDLogMutesTheFourTagsByTheirSwitchesAndPrintsOthers()
        {
            // No boot is needed: BDLog writes through Unity's log, which CaptureLog reads.
            var log = CaptureLog();
            string[] tags = { BDLog.Tag_Main, BDLog.Tag_UI, BDLog.Tag_Config, BDLog.Tag_Battle };
            BDLog.Tag_Main_Bol = BDLog.Tag_UI_Bol = BDLog.Tag_Config_Bol = BDLog.Tag_Battle_Bol = false;
            foreach (var t in tags) BDLog.Log(t, "off");
            // A tag outside the four switched ones prints whatever the switches say, and each line
            // reads <tag>:message.
            BDLog.Log("Shop", "always");
            BDLog.Tag_Main_Bol = BDLog.Tag_UI_Bol = BDLog.Tag_Config_Bol = BDLog.Tag_Battle_Bol = true;
            foreach (var t in tags) BDLog.Log(t, "on");
            // Switching Tag_Config off now affects only later calls, because its line is already
            // logged.
            BDLog.Tag_Config_Bol = false;
            Assert.Equal(new[] { "<Shop>:always", "<Tag_Main>:on", "<Tag_UI>:on", "<Tag_Config>:on", "<Tag_Battle>:on" }, log);
        }
    }
}
