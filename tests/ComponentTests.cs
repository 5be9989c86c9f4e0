/*
 * Checks single game components on their own. Each test boots to the menu and builds bare
 * GameObjects with the component inside EngineHost.BuildDeferred, then advances game time with
 * Host.Wait and asserts on transforms, UI values, logs or destroyed objects. Objects made in the
 * deferred callback are caught in locals, so the test body can read them once frames have run.
 * Expected values are worked from the rates the assertions encode; for example, 45°/s over 2 s is
 * a quarter turn. The last test instead enters a round and drives the loading and rank panels
 * through BDFramework.UI.
 */
using System.Collections.Generic;
using System.Linq;
using BDFramework.Core;
using EpicToonFX;
using FightGame;
using FightGame.Ani;
using Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>The components a view or scene holds, attached in the booted game as a scene load does and run on frames.</summary>
    public class ComponentTests
    {
        /// <summary>
        /// Compares by distance under 0.01 rather than exactly, because directions from composed
        /// rotations carry float rounding; the message shows both vectors.
        /// </summary>
        static void Near(Vector3 expected, Vector3 actual) =>
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);

        [Fact]
        public void RotateAndETFXRotationTurnAtTheirRates()
        {
            TestGame.BootToMenu();
            Transform spin = null, local = null, world = null;
            EngineHost.BuildDeferred(() =>
            {
                spin = new GameObject("Rotate").AddComponent<Rotate>().transform;
                foreach (var space in new[] { ETFXRotation.spaceEnum.Local, ETFXRotation.spaceEnum.World })
                {
                    var fx = new GameObject("FX" + space).AddComponent<ETFXRotation>();
                    fx.rotateSpace = space;
                    fx.rotateVector = new Vector3(0, 45, 0);
                    // The 90° tilt about x puts the object's up on world +z and its forward on
                    // world -y, so turning about its own up and turning about world y give
                    // different results.
                    fx.transform.rotation = Quaternion.Euler(90, 0, 0);
                    if (space == ETFXRotation.spaceEnum.Local) local = fx.transform; else world = fx.transform;
                }
            });
            Host.Wait(2);
            // A fresh object starts at rotation zero, so y = 200 after 2 s means 100°/s; precision
            // is one decimal.
            Assert.Equal(200, spin.eulerAngles.y, 1);
            // 45°/s for 2 s: a quarter turn about its own up (lying along world z), and about world y
            Near(new Vector3(0, 0, 1), local.up);
            // Local: forward (0,-1,0), turned 90° about its up (world z), ends on +x, while up
            // stays on +z.
            Near(new Vector3(1, 0, 0), local.forward);
            // World: a 90° turn about world y carries up from +z to +x and leaves forward on -y.
            Near(new Vector3(1, 0, 0), world.up);
            Near(new Vector3(0, -1, 0), world.forward);
        }

        [Fact]
        public void DestroyAndDestroyGameUiEffRemoveTheirObjectInTime()
        {
            TestGame.BootToMenu();
            GameObject slow = null, fast = null;
            EngineHost.BuildDeferred(() =>
            {
                slow = new GameObject("Eff"); slow.AddComponent<Destroy>();
                fast = new GameObject("UiEff"); fast.AddComponent<DestroyGameUiEff>();
            });
            // At 1.1 s only the UI effect is gone and at 1.9 s both are, so DestroyGameUiEff's
            // delay is at most 1.1 s and Destroy's lies between 1.1 and 1.9 s.
            Host.Wait(1.1f);
            // Unity's overloaded == reports a destroyed object as null, which these checks rely
            // on.
            Assert.True(fast == null);
            Assert.True(slow != null);
            Host.Wait(0.8f);
            Assert.True(slow == null);
        }

        [Fact]
        public void ScaleSetsTheTableSizeThenPopsAndSettles()
        {
            TestGame.BootToMenu();
            // Expected sizes and scales come from the UIParam table, so the test follows edits to
            // that table.
            var ui = BDFramework.Config.I.GameTables.TbUIParam;
            RectTransform rect = null;
            EngineHost.BuildDeferred(() => rect = (RectTransform)new GameObject("Pop").AddComponent<Scale>().transform);
            float peak = 0;
            // Samples the x scale on each of 60 frames to catch the pop's peak, which the settled
            // value at the end would hide.
            for (int i = 0; i < 60; i++)
            {
                Host.Wait(Host.FrameStep);
                peak = Mathf.Max(peak, rect.localScale.x);
            }
            // sizeDelta becomes Width1 by Height1, the peak x scale matches WidthScale1 to two
            // decimals, and the scale settles at WidthScale2, HeightScale2.
            Assert.Equal(new Vector2(ui.Width1, ui.Height1), rect.sizeDelta);
            Assert.Equal(ui.WidthScale1, peak, 2);
            Near(new Vector3(ui.WidthScale2, ui.HeightScale2, 1), rect.localScale);
        }

        [Fact]
        public void InsMoveRunsFromStartTowardOverLoopsAndCyclesFrames()
        {
            TestGame.BootToMenu();
            RectTransform item = null;
            Image icon = null;
            EngineHost.BuildDeferred(() =>
            {
                var panel = new GameObject("Panel");
                var start = Host.Child(panel, "Start");
                // OverPos is set 10 units right of StartPos, which stays at the origin, so the
                // item's path runs along x from 0 to 10 with y at 0.
                var over = Host.Child(panel, "Over");
                ((RectTransform)over.transform).anchoredPosition = new Vector2(10, 0);
                var go = Host.Child(panel, "Item");
                var move = go.AddComponent<InsMove>();
                icon = Host.Child(go, "Icon").AddComponent<Image>();
                move.StartPos = start; move.OverPos = over; move.Icon = (RectTransform)icon.transform;
                // Two frames named f0 and f1; the assertions compare sprite names only.
                move.Animations = new List<EnemySprite> { new EnemySprite { sprite = new Sprite { name = "f0" } }, new EnemySprite { sprite = new Sprite { name = "f1" } } };
                item = (RectTransform)go.transform;
            });
            // a sprite frame every 6 frames, wrapping to the first
            foreach (string frame in new[] { "f0", "f1", "f0" })
            {
                // After 6, 12 and 18 frames the icon shows f0, f1 and f0 again, which is the wrap
                // back to the first frame.
                Host.Wait(6 * Host.FrameStep);
                Assert.Equal(frame, icon.sprite.name);
            }
            // Tops the 18 frames already waited up to 4 s in total; x = 4.8 at that point means
            // 1.2 units a second from StartPos.
            Host.Wait(4 - 18 * Host.FrameStep);
            Assert.Equal(4.8f, item.anchoredPosition.x, 1);
            Assert.Equal(0, item.anchoredPosition.y);
            // within 5 of OverPos it is back at StartPos and runs again
            Host.Wait(0.5f);
            // At 1.2 units a second, x reaches 5 at about 4.17 s and is put back at 0, so at 4.5 s
            // it is near 0.4, inside 0 to 0.6.
            Assert.InRange(item.anchoredPosition.x, 0, 0.6f);
        }

        [Fact]
        public void PressStateButtonsShowThePressedImageWhileHeld()
        {
            TestGame.BootToMenu();
            // Each pair holds a button's pressed and normal image, so all three button types go
            // through the same checks.
            var pairs = new List<(GameObject pressed, GameObject normal)>();
            EngineHost.BuildDeferred(() =>
            {
                var attack = new GameObject("Attack").AddComponent<ButtonClick>();
                attack.AttackClick = Host.Child(attack.gameObject, "Pressed"); attack.AttackNoClick = Host.Child(attack.gameObject, "Normal");
                pairs.Add((attack.AttackClick, attack.AttackNoClick));
                var vit = new GameObject("Vit").AddComponent<VitClickButton>();
                vit.VitClick = Host.Child(vit.gameObject, "Pressed"); vit.VitNoClick = Host.Child(vit.gameObject, "Normal");
                pairs.Add((vit.VitClick, vit.VitNoClick));
                var regen = new GameObject("VitRegen").AddComponent<VitRegenClickButton>();
                regen.VitRegenClick = Host.Child(regen.gameObject, "Pressed"); regen.VitRegenNoClick = Host.Child(regen.gameObject, "Normal");
                pairs.Add((regen.VitRegenClick, regen.VitRegenNoClick));
            });
            foreach (var (pressed, normal) in pairs)
            {
                // Sends only pointer-down, straight to the object holding the component: while
                // held, the pressed image must show and the normal one be hidden.
                ExecuteEvents.Execute(pressed.transform.parent.gameObject, new PointerEventData(null), ExecuteEvents.pointerDownHandler);
                Assert.True(pressed.activeSelf && !normal.activeSelf);
                // TestGame.Click on the same object ends the press; afterwards the normal image is
                // back and the pressed one is hidden.
                TestGame.Click(pressed.transform.parent.name);
                Assert.True(normal.activeSelf && !pressed.activeSelf);
            }
        }

        [Fact]
        public void TextSpacingSpreadsEachLineByAlignment()
        {
            TestGame.BootToMenu();
            Text text = null;
            TextSpacing spacing = null;
            EngineHost.BuildDeferred(() =>
            {
                text = new GameObject("Label").AddComponent<Text>();
                spacing = text.gameObject.AddComponent<TextSpacing>();
                // The extra x offset added for each character step along a line.
                spacing._textSpacing = 10;
            });
            // how far each quad (character, and the newline's empty quad) moves from the mesh without spacing
            float[] Shifts(string s, TextAnchor alignment)
            {
                text.text = s; text.alignment = alignment;
                // Builds the mesh once with spacing off and once with it on, so each quad's shift
                // is the difference between the two vertex lists.
                spacing.enabled = false;
                Canvas.ForceUpdateCanvases();
                var plain = text.builtMesh.GetVertices();
                spacing.enabled = true;
                Canvas.ForceUpdateCanvases();
                var spaced = text.builtMesh.GetVertices();
                // i / 4 * 4 is the first vertex of vertex i's quad; all four vertices must move by
                // the same x as that first one, so each glyph shifts whole and is not stretched.
                Assert.All(Enumerable.Range(0, spaced.Count), i => Assert.Equal(spaced[i / 4 * 4].position.x - plain[i / 4 * 4].position.x, spaced[i].position.x - plain[i].position.x, 3));
                return Enumerable.Range(0, spaced.Count / 4).Select(q => spaced[q * 4].position.x - plain[q * 4].position.x).ToArray();
            }
            // Left alignment: a, b and the newline's quad move 0, 10 and 20; the second line
            // restarts, so c and d move 0 and 10.
            Assert.Equal(new[] { 0f, 10, 20, 0, 10 }, Shifts("ab\ncd", TextAnchor.UpperLeft));
            // Centred: the shifts spread around the middle character, giving -10, 0 and 10.
            Assert.Equal(new[] { -10f, 0, 10 }, Shifts("abc", TextAnchor.MiddleCenter));
            // Right aligned: the last character stays put and the earlier ones move left, giving
            // -20, -10 and 0.
            Assert.Equal(new[] { -20f, -10, 0 }, Shifts("abc", TextAnchor.LowerRight));
        }

        [Fact]
        public void ReporterGUIDrawsTheLogOnTheHostScreen()
        {
            TestGame.BootToMenu();
            EngineHost.BuildDeferred(() =>
            {
                var go = new GameObject("LogViewer");
                go.AddComponent<Reporter>();
                go.AddComponent<ReporterGUI>();
            });
            // A log and a warning go through Debug; one frame later both are on the host screen in
            // order, each tagged with its type, below the viewer's header.
            Debug.Log("a line for the viewer");
            Debug.LogWarning("a warning for the viewer");
            Host.Wait(Host.FrameStep);
            string screen = Host.Screen();
            Assert.Contains("LogViewer  log viewer:\n[Reporter] logs ", screen);
            Assert.Contains("[Log] a line for the viewer\n[Warning] a warning for the viewer\n", screen);
        }

        [Fact]
        public void CameraMoveCentresTheTargetOnXZAtTheCameraHeight()
        {
            TestGame.BootToMenu();
            Transform cam = null, target = null;
            CameraMove move = null;
            EngineHost.BuildDeferred(() =>
            {
                // Tagged MainCamera, the tag that Unity's Camera.main looks up.
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                go.AddComponent<Camera>();
                cam = go.transform;
                cam.position = new Vector3(0, 10, 0);
                cam.rotation = Quaternion.Euler(60, 0, 0);
                target = new GameObject("Target").transform;
                target.position = new Vector3(3, 0, 4);
                move = new GameObject("CameraMove").AddComponent<CameraMove>();
                move.TargetGb = target;
            });
            // Without StartCameraMove, the camera stays where it was put for a full second.
            Host.Wait(1);
            Assert.Equal(new Vector3(0, 10, 0), cam.position);
            move.StartCameraMove = true;
            // Pitched 60° down from height 10, the centre line meets the ground 10 / tan 60° ≈
            // 5.77 ahead, so centring the target (3,0,4) puts the camera at about (3, 10, -1.77).
            Host.Wait(2);
            // the target (3, 0, 4) on the view's centre line, the camera kept at its height
            Near(new Vector3(3, 10, 4 - 10 / System.MathF.Tan(60 * Mathf.Deg2Rad)), cam.position);
            // SetInitPos follows for half a second only
            move.StartCameraMove = false;
            // Moving the target to the opposite quadrant makes the follow show up as negative x
            // and z.
            target.position = new Vector3(-3, 0, -4);
            move.SetInitPos();
            Host.Wait(0.6f);
            Vector3 after = cam.position;
            // By 0.6 s the camera has moved toward the new target at an unchanged height; the same
            // position 1 s later shows the follow has stopped.
            Assert.True(after.x < 0 && after.z < 0 && after.y == 10);
            Host.Wait(1);
            Assert.Equal(after, cam.position);
        }

        [Fact]
        public void TrapDestroysWhatStaysInItOnTheEnemyAndPlayerLayers()
        {
            TestGame.BootToMenu();
            Trap trap = null;
            var bodies = new Dictionary<string, Collider>();
            EngineHost.BuildDeferred(() =>
            {
                trap = new GameObject("Trap").AddComponent<Trap>();
                foreach (string layer in new[] { "enemy", "player", "prop" })
                {
                    // Each body sits on the layer it is named after; only the enemy and player
                    // ones are expected to go.
                    var go = new GameObject(layer) { layer = LayerMask.NameToLayer(layer) };
                    bodies[layer] = go.AddComponent<Collider>();
                }
            });
            // OnTriggerStay is called directly, once per body, with no physics contact involved.
            foreach (Collider c in bodies.Values) trap.OnTriggerStay(c);
            // Object.Destroy takes effect at the end of a frame, so one frame runs before the
            // checks.
            Host.Wait(Host.FrameStep);
            Assert.True(bodies["enemy"].gameObject == null);
            Assert.True(bodies["player"].gameObject == null);
            Assert.True(bodies["prop"].gameObject != null);
        }

        [Fact]
        public void AnimationExSetsTheNamedTriggerOnItsModel()
        {
            TestGame.BootToMenu();
            AnimationEx ani = null;
            Animator animator = null;
            ModelComponent model = null;
            EngineHost.BuildDeferred(() =>
            {
                ani = new GameObject("Monster").AddComponent<AnimationEx>();
                // The Animator and ModelComponent go on the AniGb child, the object whose Animator
                // receives the triggers.
                ani.AniGb = Host.Child(ani.gameObject, "Model");
                animator = ani.AniGb.AddComponent<Animator>();
                ani.AniGb.AddComponent<Animation>();
                model = ani.AniGb.AddComponent<ModelComponent>();
            });
            Host.Wait(Host.FrameStep);
            ani.PlayAnimation(ani.Run);
            ani.PlayAnimation(ani.Attack);
            // ModelComponent's methods are empty: they set nothing
            model.Init();
            model.PlayAnimation(FightGame.AnimationState.FIGHT);
            // Only the two AnimationEx calls reach the Animator, logged in call order.
            Assert.Equal(new[] { "Run", "Attack" }, animator.TriggerLog);
        }

        [Fact]
        public void InputInGameTestDragMovesTheTargetOnXZAtItsSpeed()
        {
            TestGame.BootToMenu();
            Transform target = null;
            EngineHost.BuildDeferred(() =>
            {
                target = new GameObject("Target").transform;
                new GameObject("InputInGameTest").AddComponent<InputInGameTest>().TargetGb = target;
            });
            Host.Wait(Host.FrameStep);
            // up and right on the screen: +x and +z, 15 units/s while the finger moves (20 frames)
            Host.Drag(100, 100, 600, 600);
            Vector3 moved = target.position;
            // An equal drag up and right on the screen gives equal x and z and no y.
            Assert.Equal(moved.x, moved.z, 3);
            Assert.Equal(0, moved.y);
            Assert.InRange(moved.magnitude, 15 * 19 * Host.FrameStep, 15 * 20 * Host.FrameStep + 0.01f);
            Host.Wait(1);
            // Once the finger lifts, the target stays where it is for a full second.
            Assert.Equal(moved, target.position);
        }

        [Fact]
        public void LoadingFillsThenShowsMainUIAndRankUIOpens()
        {
            RoundPlayTests.EnterRound();
            // Loading is opened from a round; 0.2 s later the active scene is already MainUI while
            // the bar is still filling.
            BDFramework.UI.I.ShowUI(UIName.Loading);
            var bar = Host.Find(TestGame.Canvas + "LoadingPanel(Clone)/Slider").GetComponent<Slider>();
            Host.Wait(0.2f);
            Assert.Equal("MainUI", EngineHost.ActiveScene);
            // 0.2 s of a 0.28-0.68 s bar
            Assert.InRange(bar.value, 0.29f, 0.72f);
            Assert.Null(Host.Find(TestGame.Canvas + "MainUIPanel(Clone)"));
            Host.Wait(0.5f);
            // By 0.7 s the bar is full, the loading panel is gone and MainUIPanel holds a MainUI.
            Assert.Equal(1, bar.value);
            Assert.Null(Host.Find(TestGame.Canvas + "LoadingPanel(Clone)"));
            Assert.NotNull(Host.Find(TestGame.Canvas + "MainUIPanel(Clone)").GetComponent<MainUI>());
            BDFramework.UI.I.ShowUI(UIName.RankUI);
            // RankPanel is checked right after ShowUI, with no frame waited.
            Assert.NotNull(Host.Find(TestGame.Canvas + "RankPanel(Clone)").GetComponent<RankUI>());
        }
    }
}
