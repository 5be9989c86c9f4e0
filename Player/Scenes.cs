// The host's scene builders (scene files are not written): the objects of a game scene
// (Game_01..Game_04) that the code finds by name, as the Unity scene would hold them.
using FightGame;
using FightGame.AI;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Scenes
    {
        /// <summary>Camera height over the field; the camera-widening steps (TbSystermSet) move it further back.</summary>
        public const float CameraZ = -120f;

        public static void BuildGame() => EngineHost.BuildDeferred(BuildGameObjects);

        static void BuildGameObjects()
        {
            // The canvas sits at the world origin with scale 1, so panel-local and world units agree.
            var canvas = new GameObject("Canvas");
            canvas.AddComponent<Canvas>();
            var panel = Host.Child(canvas, "FangkuaiPanel");
            var panelRect = (RectTransform)panel.transform;

            var cam = new GameObject("Main Camera") { tag = "MainCamera" };
            cam.transform.position = new Vector3(0, 0, CameraZ);
            var camera = cam.AddComponent<Camera>();
            float halfH = -CameraZ * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
            panelRect.sizeDelta = new Vector2(2 * halfH * camera.aspect, 2 * halfH);
            var corners = cam.AddComponent<TestCameraFourConners>();
            corners.RectF = panelRect;
            corners.Cubes = new Transform[4];
            corners.Images = new RectTransform[4];
            for (int i = 0; i < 4; i++)
            {
                corners.Cubes[i] = new GameObject("Cube" + i).transform;
                var img = Host.Child(panel, "Corner" + i);
                img.AddComponent<Image>();
                corners.Images[i] = (RectTransform)img.transform;
            }
            cam.AddComponent<CameraShake>();

            foreach (string root in new[] { "PlayerRoot", "SaiDaoRoot", "EnemyRoot", "PropRoot" }) new GameObject(root);
            new GameObject("SceneLoadHelper").AddComponent<SceneLoadHelper>();
            new GameObject("InputInGame").AddComponent<InputInGame>().mCamera = camera;
            var mgr = new GameObject("StageMgr");
            mgr.AddComponent<StageMgr>();
            mgr.AddComponent<StageAIMgr>();
            mgr.AddComponent<SaiDaoMgr>();

            // Walls on layer "wall" just outside the widest field (the last camera-widening step).
            float far = -Mathf.Min(CameraZ, BDFramework.Config.I.GameTables.TbSystermSet.CameraKuozhang02);
            float wy = far * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) + 10, wx = wy * camera.aspect + 10;
            Wall("WallTop", 0, wy, 4 * wx, 10);
            Wall("WallBottom", 0, -wy, 4 * wx, 10);
            Wall("WallLeft", -wx, 0, 10, 4 * wy);
            Wall("WallRight", wx, 0, 10, 4 * wy);
        }

        static void Wall(string name, float x, float y, float w, float h)
        {
            var go = new GameObject(name) { layer = LayerMask.NameToLayer("wall") };
            go.transform.position = new Vector3(x, y, 0);
            go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }
    }
}
