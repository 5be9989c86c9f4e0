// The host example: plays the Unity player's part for the game (no Unity runs here). It builds the
// boot scene's objects, registers the builders of the scenes the code loads, runs frames, and
// feeds clicks and touches; Program.cs reads the typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BDFramework.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Host
    {
        public const float FrameStep = 1f / 60f;

        /// <summary>Fresh world: the boot scene is built and the game starts on the next frames.</summary>
        public static void Boot(string saveDir)
        {
            EngineHost.Reset();
            EngineHost.ClearScenes();
            Input.ResetAll();
            Directory.CreateDirectory(saveDir);
            Application.persistentDataPath = Path.GetFullPath(saveDir);
            EngineHost.RegisterScene("MainUI", () => { });
            for (int i = 1; i <= 4; i++) EngineHost.RegisterScene("Game_0" + i, Scenes.BuildGame);
            EngineHost.BuildDeferred(BuildBoot);
            EngineHost.SendApplicationFocus(true);
        }

        static void BuildBoot()
        {
            var root = new GameObject("GameWorld");
            root.AddComponent<GameWorld>(); root.AddComponent<GameJson>(); root.AddComponent<GameAsset>();
            root.AddComponent<GameArchive>(); root.AddComponent<GameConfig>(); root.AddComponent<GameTime>();
            root.AddComponent<GameEntry>(); root.AddComponent<GameEffect>(); root.AddComponent<GamePool>();
            root.AddComponent<GameScene>(); root.AddComponent<GamePlayer>(); root.AddComponent<GameSDK>();
            root.AddComponent<GameAPP>(); root.AddComponent<GameInput>();
            root.AddComponent<AudioSource>(); root.AddComponent<AudioSource>(); root.AddComponent<GameSound>();
            var ui = root.AddComponent<GameUI>();
            ui.CommonCanvas = Child(root, "CommonCanvas").AddComponent<Canvas>();
            ((RectTransform)ui.CommonCanvas.transform).sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
            Child(root, "AdManager").AddComponent<Assets.MelneTec.AdManager>();
        }

        public static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static void Wait(float seconds) => EngineHost.Run(seconds, FrameStep);

        public static GameObject Find(string path) =>
            EngineHost.AllGameObjects.FirstOrDefault(g => g.activeInHierarchy && PathOf(g.transform) == path);

        /// <summary>The object's path from its root; a name repeated among siblings gets "#n" (n-th repeat).</summary>
        public static string PathOf(Transform t)
        {
            string name = t.name;
            if (t.parent != null)
            {
                int n = 0;
                for (int i = 0; i < t.parent.childCount && t.parent.GetChild(i) != t; i++)
                    if (t.parent.GetChild(i).name == name) n++;
                if (n > 0) name += "#" + n;
            }
            return t.parent == null ? name : PathOf(t.parent) + "/" + name;
        }

        /// <summary>Pointer down and up on the object, then its button's click, as a tap does.</summary>
        public static bool Click(string path)
        {
            GameObject go = Find(path);
            if (go == null) return false;
            var data = new PointerEventData(null);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(go, data, ExecuteEvents.pointerClickHandler);
            Wait(FrameStep);
            return true;
        }

        /// <summary>A touch that begins at (x0,y0), moves in steps to (x1,y1) and ends (screen pixels).</summary>
        public static void Drag(float x0, float y0, float x1, float y1, int steps = 20)
        {
            Input.SetTouch(TouchPhase.Began, new Vector2(x0, y0));
            EngineHost.Frame(FrameStep);
            for (int i = 1; i <= steps; i++)
            {
                Input.SetTouch(TouchPhase.Moved, new Vector2(x0 + (x1 - x0) * i / steps, y0 + (y1 - y0) * i / steps));
                EngineHost.Frame(FrameStep);
            }
            Input.SetTouch(TouchPhase.Ended, new Vector2(x1, y1));
            EngineHost.Frame(FrameStep);
            Input.ClearTouches();
        }

        /// <summary>The active UI as text: each active object with a text, image, slider or button.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + EngineHost.ActiveScene + "  t=" + Time.time.ToString("0.00") + "  timeScale=" + Time.timeScale);
            foreach (GameObject go in EngineHost.AllGameObjects.Where(g => g.activeInHierarchy))
            {
                var parts = new List<string>();
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is Text t && t.enabled) parts.Add("text \"" + t.text + "\"");
                    else if (c is Image i && i.enabled) parts.Add("image " + (i.sprite != null ? i.sprite.name : "-") + (i.type == Image.Type.Filled ? " fill " + i.fillAmount.ToString("0.00") : ""));
                    else if (c is Slider s) parts.Add("slider " + s.value.ToString("0.00"));
                    else if (c is Button b) parts.Add(b.enabled ? "button" : "button (disabled)");
                    else if (c is Reporter r && !string.IsNullOrEmpty(r.LastDrawn)) parts.Add("log viewer:\n" + r.LastDrawn);
                    else if (c is Collider2D && c.transform is RectTransform rt) parts.Add("collider at (" + rt.anchoredPosition.x.ToString("0.0") + ", " + rt.anchoredPosition.y.ToString("0.0") + ") layer " + LayerMask.LayerToName(go.layer));
                }
                if (parts.Count > 0) sb.AppendLine(PathOf(go.transform) + "  " + string.Join("  ", parts));
            }
            return sb.ToString();
        }

        /// <summary>Focus lost (the archives save), then the player quits.</summary>
        public static void Quit()
        {
            EngineHost.SendApplicationFocus(false);
            EngineHost.SendApplicationQuit();
        }
    }
}
