/*
 * Plays rounds to their end through the UI, driving the player either to death or to level 12,
 * then checks the lost, victory and settlement panels against the saved player data and the rank
 * archives. Die feeds the player creatures one level above it, spacing the hits past the
 * invincibility window, until its lives reach zero. Panels are found by their clone paths under
 * the canvas, and each Host.Wait is sized to a countdown or delay such as the lost panel's. Round
 * entry, enemy lookup and Meet come from RoundPlayTests.
 */
using System.Linq;
using BDFramework;
using BDFramework.Core;
using FightGame;
using FightGame.AI;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class RoundEndTests
    {
        const string Hud = TestGame.Canvas + "Gameing(Clone)";
        const string Settle = TestGame.Canvas + "SettlePanel(Clone)";

        /// <summary>
        /// Read anew from StageAIMgr on each use, so it reflects a revived or destroyed player.
        /// </summary>
        static PlayerAI Player => StageAIMgr.I.mPlayer;
        /// <summary>
        /// The archived player record that the rank and score checks read.
        /// </summary>
        static PlayerData Save => Archive.I.GetArchive<PlayerArchive>().m_PlayerData;

        /// <summary>Higher creatures hit the player until it dies; returns when the lost panel shows.</summary>
        static void Die()
        {
            // Caught once, so Life can still be read on this reference while the loop runs.
            var player = Player;
            while (true)
            {
                // A creature exactly one level above the player costs a life per hit.
                RoundPlayTests.Meet(RoundPlayTests.Enemy(e => e.Life == player.level + 1));
                if (player.Life == 0) break;
                // 2.1 s lets the invincibility after a hit run out; without it the next hit would
                // not count.
                Host.Wait(2.1f);
            }
            Host.Wait(1.5f);
        }

        /// <summary>
        /// Eleven rows, at indexes 0 to 10, each given as "rank ranknum", or null where the row
        /// object is missing.
        /// </summary>
        static string[] Rows() => Enumerable.Range(0, 11)
            .Select(i => Host.Find(Settle + "/RankList/ContentRoot/" + i))
            .Select(r => r == null ? null : r.transform.Find("rank").GetComponent<Text>().text + " " + r.transform.Find("ranknum").GetComponent<Text>().text)
            .ToArray();

        [Fact]
        public void ALostThenAWonRoundSettleOnElevenRowsAndTheWinRaisesTheRank()
        {
            // a lost round settles without a rank change
            RoundPlayTests.EnterRound();
            Die();
            TestGame.Click(TestGame.Canvas + "LostPanel(Clone)/CloseBtn");
            // Closing the lost panel leaves the rank id at 10.
            Assert.Equal(10, Save.Rankid);
            Host.Wait(5.5f);
            Assert.All(Rows(), Assert.NotNull);
            TestGame.Click(Settle + "/CloseBtn");
            // Closing the settlement goes back to the game menu.
            Assert.NotNull(Host.Find(TestGame.Canvas + "GameUIPanel(Clone)"));

            // a won round: level 12, then 10 s later the victory panel
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/StartBtn");
            Host.Wait(5.1f);
            TestGame.Click(Hud + "/ChoujiangPanel/CloseBtn");
            Host.Wait(0.6f);
            RoundPlayTests.KeepAway();
            while (Player.level < 12) RoundPlayTests.Meet(RoundPlayTests.Enemy(e => e.Life <= Player.level));
            // 11 s covers the 10 s from reaching level 12 to the victory panel.
            Host.Wait(11);
            Assert.NotNull(Host.Find(TestGame.Canvas + "VictoryPanel(Clone)"));
            Assert.Null(Host.Find(TestGame.Canvas + "LostPanel(Clone)"));
            int exp = Save.PlayerEx;
            // AI names in rank order before the win, so the test can show that the win reorders
            // them.
            var aiBefore = Archive.I.GetArchive<RankAIArchive>().m_RankAiList.RankList.Select(p => p.PlayerName).ToList();
            TestGame.Click(TestGame.Canvas + "VictoryPanel(Clone)/ContinueBtn");
            Host.Wait(4);
            // The settlement score is experience raised by the high combo in thousandths, then
            // truncated: 500 exp with combo 20 gives 500 × 1.02 = 510.
            int score = (int)(exp * (1 + Save.PlayerHightCombe / 1000f));
            Assert.Equal(score.ToString(), Host.Find(Settle + "/PlayerScore").GetComponent<Text>().text);
            // A rank id below 10 after the win means the rank rose.
            Assert.True(Save.Rankid < 10);
            Assert.All(Rows(), Assert.NotNull);
            // The player's row is index 5 and starts with its new rank id.
            Assert.StartsWith(Save.Rankid + " ", Rows()[5]);
            Assert.NotEqual(aiBefore, Archive.I.GetArchive<RankAIArchive>().m_RankAiList.RankList.Select(p => p.PlayerName).ToList());
            Host.Wait(1.5f);
            TestGame.Click(Settle + "/CloseBtn");
            Assert.NotNull(Host.Find(TestGame.Canvas + "GameUIPanel(Clone)"));
            Assert.Equal("MainUI", EngineHost.ActiveScene);
        }

        [Fact]
        public void DeathShowsTheLostPanelWhoseCountdownLeadsToTheSettlement()
        {
            RoundPlayTests.EnterRound();
            Die();
            Assert.NotNull(Host.Find(TestGame.Canvas + "LostPanel(Clone)"));
            // After the death, no remaining enemy has an enabled collider.
            Assert.DoesNotContain(StageAIMgr.I.mAllEnemys, e => e != null && e.GetComponent<BoxCollider2D>().enabled);
            Host.Wait(2);
            // Two seconds into the panel the countdown reads 3; three seconds later the panel has
            // given way to the settlement.
            Assert.Equal("3", Host.Find(TestGame.Canvas + "LostPanel(Clone)/CountDown/ReleaseCount").GetComponent<Text>().text);
            Host.Wait(3);
            Assert.Null(Host.Find(TestGame.Canvas + "LostPanel(Clone)"));
            Assert.NotNull(Host.Find(Settle));
        }

        [Fact]
        public void TheVideoReviveReturnsToTheRoundWithItsProgress()
        {
            RoundPlayTests.EnterRound();
            // One meal comes first, so the level and score shown before death have progress to
            // keep.
            RoundPlayTests.Meet(RoundPlayTests.Enemy(e => e.Life <= Player.level));
            int level = Player.level;
            string score = Host.Find(Hud + "/NowEXpr").GetComponent<Text>().text;
            Die();
            TestGame.Click(TestGame.Canvas + "LostPanel(Clone)/RePlayer");
            Host.Wait(1);
            Assert.Null(Host.Find(TestGame.Canvas + "LostPanel(Clone)"));
            Assert.NotNull(Player);
            // The revive gives three lives and keeps the level, the experience text and the
            // started game state.
            Assert.Equal(3, Player.Life);
            Assert.Equal(level, Player.level);
            Assert.Equal(score, Host.Find(Hud + "/NowEXpr").GetComponent<Text>().text);
            Assert.Equal(GameEnum.START_GAME, GameState.State);
        }

        [Fact]
        public void TheSettlementVideoDoublesTheReward()
        {
            RoundPlayTests.EnterRound();
            RoundPlayTests.Meet(RoundPlayTests.Enemy(e => e.Life <= Player.level));
            Die();
            TestGame.Click(TestGame.Canvas + "LostPanel(Clone)/CloseBtn");
            Host.Wait(0.5f);
            // The rank score is read once the settlement shows; the video adds the displayed
            // reward twice, so a reward of 40 adds 80.
            int rankScore = Save.PlayerRankScore;
            int reward = int.Parse(Host.Find(Settle + "/PlayerScore").GetComponent<Text>().text);
            TestGame.Click(Settle + "/VideoBtn");
            Assert.Equal(rankScore + 2 * reward, Save.PlayerRankScore);
        }
    }
}
