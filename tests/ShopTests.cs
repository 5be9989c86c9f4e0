/*
 * Drives the shop and the three- and nine-chest draws through host clicks and taps, then checks
 * the player's gold, skin shards, owned items and equipment in the PlayerData archive. A fresh
 * save starts with 20000 gold, which is the base of the expected totals. Prizes are random, so the
 * tests read each chest's label and derive the expected gold and shard counts from it.
 * OpenThreeChests stores the draw button's price in a static field that the calling test then
 * checks.
 */
using BDFramework;
using BDFramework.Core;
using FightGame;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        const string Shop = TestGame.Canvas + "ShopPanel(Clone)";
        const string Draw3 = TestGame.Canvas + "LuckyDraw_3Panel(Clone)";
        const string Draw9 = TestGame.Canvas + "LuckyDraw_9Panel(Clone)";

        /// <summary>
        /// Read through the archive on each access, so after a reboot it reflects the reloaded
        /// save.
        /// </summary>
        static PlayerData Data => Archive.I.GetArchive<PlayerArchive>().m_PlayerData;

        static void OpenShop(string saves = null)
        {
            TestGame.BootToMenu(saves);
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/ShopBtn");
            Assert.Null(Host.Find(TestGame.Canvas + "GameUIPanel(Clone)"));
        }

        /// <summary>A tap on an item that shares its name with its siblings (host paths reach only the first).</summary>
        static void Tap(string parent, int child)
        {
            // Picks the child by index and sends a pointer click straight to it, then lets one
            // frame pass so the handler's effects show.
            var go = Host.Find(parent).transform.GetChild(child).gameObject;
            ExecuteEvents.Execute(go, new PointerEventData(null), ExecuteEvents.pointerClickHandler);
            Host.Wait(Host.FrameStep);
        }

        static string Text(string path) => Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;

        /// <summary>
        /// Label of the gold draw button, read just before OpenThreeChests clicks it.
        /// </summary>
        static string price;

        /// <summary>In the shop, the locked skin 1002 and its draw button paid with gold: the three-chest draw opens.</summary>
        static void OpenThreeChests()
        {
            Tap(Shop + "/ContentRoot", 1);
            price = Text(Shop + "/LuckyDrawButton_Gold/Text");
            TestGame.Click(Shop + "/LuckyDrawButton_Gold");
            // Opening the draw closes the shop panel.
            Assert.Null(Host.Find(Shop));
        }

        static int GoldPrizes()
        {
            int n = 0;
            for (int i = 0; i < 3; i++)
                if (Text(Draw3 + "/Items/OpenBox" + i + "/Text") == "x200") n++;
            return n;
        }

        /// <summary>
        /// Zero when the player has no 1002 entry yet.
        /// </summary>
        static int Shards() => Data.Goods.Find(g => g.GoodsId == 1002)?.Count ?? 0;

        [Fact]
        public void AWeaponIsBoughtWithGoldOrOffersTheVideoWhenShortAndStaysOwnedAfterARestart()
        {
            string saves = TestGame.BootToMenu();
            // 600 gold is below the weapon's price of 1000, so the buy button is absent and the
            // video is offered.
            Data.PlayGoldNum = 600;
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/ShopBtn");
            TestGame.Click(Shop + "/WeaponBtn");
            TestGame.Click(Shop + "/ContentRoot/Weapon1");
            Assert.Equal("20", Text(Shop + "/AttackValue"));
            Assert.Null(Host.Find(Shop + "/BuyButton"));
            TestGame.Click(Shop + "/VideoButton");
            // The video adds 500 gold: 600 + 500 = 1100, enough to buy.
            Assert.Equal(1100, Data.PlayGoldNum);
            Host.Wait(1);
            TestGame.Click(Shop + "/ContentRoot/Weapon1");
            Assert.Equal("1000", Text(Shop + "/BuyButton/Text"));
            TestGame.Click(Shop + "/BuyButton");
            // 1100 − 1000 leaves 100, and buying also equips weapon 1002.
            Assert.Equal(100, Data.PlayGoldNum);
            Assert.Equal("100", Text(Shop + "/mGold"));
            Assert.Equal(1002, Data.PCS.WeaponID);
            Assert.Equal("已装备", Text(Shop + "/EquipButton/Text"));
            TestGame.Click(Shop + "/CloseBtn");
            Assert.NotNull(Host.Find(TestGame.Canvas + "GameUIPanel(Clone)"));
            Host.Quit();

            // Rebooting on the same folder shows that the weapon and the remaining gold were
            // saved.
            TestGame.BootToMenu(saves);
            Assert.Contains(Data.Weapons, w => w.WeaponId == 1002);
            Assert.Equal(100, Data.PlayGoldNum);
        }

        [Fact]
        public void EnoughShardsCraftASkinAndEquippingTheOtherChangesTheWornSkin()
        {
            TestGame.BootToMenu();
            // Twelve shards against a need of ten (label 12/10), so bg1 is active and the button
            // reads 合成.
            Data.Goods.Add(new GoodsData { GoodsId = 1002, Count = 12 });
            TestGame.Click(TestGame.Canvas + "GameUIPanel(Clone)/ShopBtn");
            var item = Host.Find(Shop + "/ContentRoot").transform.GetChild(1);
            Assert.Equal("12/10", item.Find("bg/Count").GetComponent<UnityEngine.UI.Text>().text);
            Assert.True(item.Find("bg1").gameObject.activeSelf);
            Tap(Shop + "/ContentRoot", 1);
            Assert.Equal("合成", Text(Shop + "/BuyButton/Text"));
            TestGame.Click(Shop + "/BuyButton");
            // Crafting takes ten shards, which leaves 2 in the same entry, then adds skin 1002 and
            // wears it.
            Assert.Equal(2, Data.Goods[0].Count);
            Assert.Contains(Data.Skins, s => s.SkinId == 1002);
            Assert.Equal(1002, Data.PCS.SkinID);
            Host.Wait(1);
            // Child 0 is the other, already owned skin (1001), which is offered for equipping.
            Tap(Shop + "/ContentRoot", 0);
            Assert.Equal("装  备", Text(Shop + "/EquipButton/Text"));
            TestGame.Click(Shop + "/EquipButton");
            Assert.Equal(1001, Data.PCS.SkinID);
            Assert.Equal("已装备", Text(Shop + "/EquipButton/Text"));
        }

        [Fact]
        public void TheThreeChestDrawPaysItsPrizesAndChargesTheDaysPriceForTheNext()
        {
            OpenShop();
            OpenThreeChests();
            // The first draw costs 100, and each repeat costs 100 more (200, then 300).
            Assert.Equal("100", price);
            int gold = GoldPrizes();
            // Example: with one gold chest, 20000 − 100 + 200 = 20100 gold and 5 × 2 = 10 shards.
            Assert.Equal(20000 - 100 + 200 * gold, Data.PlayGoldNum);
            Assert.Equal(5 * (3 - gold), Shards());
            Assert.Equal("200", Text(Draw3 + "/PurchaseBtn/Text"));
            int before = Data.PlayGoldNum, shards = Shards();
            TestGame.Click(Draw3 + "/PurchaseBtn");
            Host.Wait(0.6f);
            gold = GoldPrizes();
            // the draw's model list holds no models destroyed by the draw before
            Assert.DoesNotContain(Host.Find(Draw3).GetComponent<LuckyDraw_3>().Models, m => m == null);
            Assert.Equal(before - 200 + 200 * gold, Data.PlayGoldNum);
            Assert.Equal(shards + 5 * (3 - gold), Shards());
            Assert.Equal("300", Text(Draw3 + "/PurchaseBtn/Text"));
            // Next stays hidden right after a draw; five seconds later it returns to the shop,
            // whose gold label shows the new total.
            Assert.Null(Host.Find(Draw3 + "/NextBtn"));
            Host.Wait(5);
            TestGame.Click(Draw3 + "/NextBtn");
            Assert.NotNull(Host.Find(Shop));
            Assert.Equal(Data.PlayGoldNum.ToString(), Text(Shop + "/mGold"));
        }

        [Fact]
        public void AfterANewDayTheDrawCounterRestartsOnceAndASecondDrawHidesNextForFiveSeconds()
        {
            string saves = TestGame.BootToMenu();
            Host.Quit();
            // the last login was before today's midnight
            string file = System.IO.Path.Combine(saves, "Archives", "LoginTimeArchive.json");
            // Rewriting LastDayOutTime to 1.0 puts the saved day boundary long in the past, so the
            // next boot counts as a new day.
            System.IO.File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(
                System.IO.File.ReadAllText(file), "\"LastDayOutTime\":[0-9.]+", "\"LastDayOutTime\":1.0"));
            OpenShop(saves);
            // The counter is set after the new-day boot, yet the first draw still costs 100 and
            // the second 200.
            Data.PlayerLuckCount = 4;
            // the first selection of the day prices the draw at Count 1, later ones by the counter
            OpenThreeChests();
            Assert.Equal("100", price);
            Host.Wait(5.1f);
            TestGame.Click(Draw3 + "/NextBtn");
            // the shop's click cooldown from the draw button runs out
            Host.Wait(1);
            OpenThreeChests();
            // The second draw is priced by the counter that the first one restarted.
            Assert.Equal("200", price);
            Assert.Null(Host.Find(Draw3 + "/NextBtn"));
            Host.Wait(5.1f);
            // After the second draw, Next appears only once five seconds have passed.
            Assert.NotNull(Host.Find(Draw3 + "/NextBtn"));
        }

        [Fact]
        public void TheNineChestDrawAllowsThreePicksAndTwoVideosThenCloseLoadsAMap()
        {
            TestGame.BootToMenu();
            // Opening the nine-chest draw moves the keys into the panel's pick count: the save
            // drops to 0 and the label shows 3.
            Data.PlayerKeys = 3;
            UI.I.ShowUI(UIName.LuckyDraw_9);
            Host.Wait(0.1f);
            Assert.Equal(0, Data.PlayerKeys);
            Assert.Equal("3", Text(Draw9 + "/Count_Player"));
            for (int round = 0; round < 3; round++)
            {
                Assert.Null(Host.Find(Draw9 + "/VideoBtn"));
                // Each round opens the next three chests, children 3 × round through 3 × round +
                // 2, which uses up the three picks.
                for (int i = 0; i < 3; i++) Tap(Draw9 + "/Items", 3 * round + i);
                Assert.Equal("0", Text(Draw9 + "/Count_Player"));
                if (round == 0)
                {
                    // a fourth chest stays shut until a video
                    Tap(Draw9 + "/Items", 3);
                    Assert.Equal("0", Text(Draw9 + "/Count_Player"));
                    Assert.False(Host.Find(Draw9 + "/Items").transform.GetChild(3).Find("OpenBox").gameObject.activeSelf);
                }
                // the video button's click cooldown (0.5 s) runs out
                Host.Wait(0.6f);
                // Only the first two rounds watch the video, which restores three picks; after the
                // third round no video button is shown.
                if (round < 2) TestGame.Click(Draw9 + "/VideoBtn");
                if (round == 0)
                {
                    // an opened chest pays no second time after the video
                    Tap(Draw9 + "/Items", 0);
                    Assert.Equal("3", Text(Draw9 + "/Count_Player"));
                }
            }
            Assert.Null(Host.Find(Draw9 + "/VideoBtn"));
            // each opened chest shows the prize it paid
            int gold = 0;
            foreach (Transform item in Host.Find(Draw9 + "/Items").transform)
                if (item.Find("OpenBox/Text").GetComponent<UnityEngine.UI.Text>().text == "x300") gold++;
            // Gold chests pay 300 and the rest five shards each; for example, four gold chests
            // give 20000 + 1200 = 21200 gold and 5 × 5 = 25 shards.
            Assert.Equal(20000 + 300 * gold, Data.PlayGoldNum);
            Assert.Equal(5 * (9 - gold), Shards());
            Host.Wait(5);
            // Close, clicked after a five-second wait, loads a Game_0 scene and brings the menu
            // back.
            TestGame.Click(Draw9 + "/CloseBtn");
            Host.Wait(1);
            Assert.StartsWith("Game_0", EngineHost.ActiveScene);
            Assert.NotNull(Host.Find(TestGame.Canvas + "GameUIPanel(Clone)"));
            Assert.Null(Host.Find(Draw9));
        }
    }
}
