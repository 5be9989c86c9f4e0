// Part of the stand-in for the Unity engine (this project's own code, not Unity's): Camera, Screen, RectTransformUtility, Gizmos, Canvas.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A plain perspective camera. It looks along its transform's local +z, with local +y up and
    /// local +x to the right; its transform's scale is ignored, as a view matrix does.
    /// </summary>
    public class Camera : Behaviour
    {
        public enum MonoOrStereoscopicEye
        {
            Mono = 2
        }

        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);
        private float m_Aspect = -1f;

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = Mathf.Clamp(value, 1e-5f, 179f); }
        }

        /// <summary>Width / height of the camera's viewport on the screen, unless set explicitly.</summary>
        public float aspect
        {
            get
            {
                if (m_Aspect > 0f)
                    return m_Aspect;
                float h = Screen.height * m_Rect.height;
                return h > 0f ? Screen.width * m_Rect.width / h : 1f;
            }
            set { m_Aspect = value; }
        }

        /// <summary>The first enabled camera on an active GameObject tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.AllGameObjects)
                {
                    if (go == null || !go.activeInHierarchy || go.tag != "MainCamera")
                        continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        private float TanHalfFov
        {
            get { return (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad); }
        }

        private Vector3 CameraPosition { get { return transform.position; } }
        private Quaternion CameraRotation { get { return transform.rotation; } }

        /// <summary>
        /// The four corners of the viewport rectangle at distance z in front of the camera, in
        /// camera-local space, ordered bottom-left, top-left, top-right, bottom-right.
        /// </summary>
        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            if (outCorners == null)
                throw new ArgumentNullException("outCorners");
            if (outCorners.Length < 4)
                throw new ArgumentException("outCorners minimum size is 4", "outCorners");

            float halfH = z * TanHalfFov;
            float halfW = halfH * aspect;
            float x0 = (viewport.xMin * 2f - 1f) * halfW;
            float x1 = (viewport.xMax * 2f - 1f) * halfW;
            float y0 = (viewport.yMin * 2f - 1f) * halfH;
            float y1 = (viewport.yMax * 2f - 1f) * halfH;
            outCorners[0] = new Vector3(x0, y0, z);
            outCorners[1] = new Vector3(x0, y1, z);
            outCorners[2] = new Vector3(x1, y1, z);
            outCorners[3] = new Vector3(x1, y0, z);
        }

        /// <summary>World point to viewport (0..1 across the view); z is the depth in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(CameraRotation) * (position - CameraPosition);
            float halfH = local.z * TanHalfFov;
            float halfW = halfH * aspect;
            return new Vector3(0.5f + local.x / (2f * halfW), 0.5f + local.y / (2f * halfH), local.z);
        }

        /// <summary>World point to screen pixels (origin bottom-left); z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        /// <summary>Viewport point (z = distance in front of the camera) to world space.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfH = position.z * TanHalfFov;
            float halfW = halfH * aspect;
            Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, position.z);
            return CameraPosition + CameraRotation * local;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            float pw = Screen.width * m_Rect.width;
            float ph = Screen.height * m_Rect.height;
            return new Vector3(Screen.width * m_Rect.x + position.x * pw, Screen.height * m_Rect.y + position.y * ph, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            float pw = Screen.width * m_Rect.width;
            float ph = Screen.height * m_Rect.height;
            return new Vector3((position.x - Screen.width * m_Rect.x) / pw, (position.y - Screen.height * m_Rect.y) / ph, position.z);
        }

        /// <summary>World-space direction of the ray from the camera through a screen point.</summary>
        internal Vector3 ScreenPointDirection(Vector2 screenPoint)
        {
            Vector3 vp = ScreenToViewportPoint(new Vector3(screenPoint.x, screenPoint.y, 1f));
            Vector3 local = new Vector3((vp.x * 2f - 1f) * TanHalfFov * aspect, (vp.y * 2f - 1f) * TanHalfFov, 1f);
            return CameraRotation * local;
        }
    }

    /// <summary>The screen size in pixels: 1080 x 1920, portrait.</summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }

        public static int height { get { return 1920; } }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Maps a screen point into the rectangle's local space. With a camera, the ray from the
        /// camera through the point is intersected with the rectangle's plane; without one, screen
        /// pixels are world coordinates (an overlay canvas). Returns false only when the ray misses
        /// the plane.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world;
            if (!ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out world))
                return false;
            localPoint = rect.InverseTransformPoint(world);
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = Vector2.zero;
            Vector3 planePoint = rect.position;
            Vector3 normal = rect.rotation * Vector3.forward;
            Vector3 origin;
            Vector3 dir;
            if (cam != null)
            {
                origin = cam.transform.position;
                dir = cam.ScreenPointDirection(screenPoint);
            }
            else
            {
                origin = new Vector3(screenPoint.x, screenPoint.y, planePoint.z - 100f);
                dir = Vector3.forward;
            }
            float denom = Vector3.Dot(dir, normal);
            if (Math.Abs(denom) < 1e-8f)
                return false;
            float t = Vector3.Dot(planePoint - origin, normal) / denom;
            worldPoint = origin + dir * t;
            return true;
        }
    }

    /// <summary>Editor-only drawing aids: nothing is drawn; the colour is kept.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    /// <summary>A UI root. Nothing is drawn; ForceUpdateCanvases rebuilds the meshes of changed UI graphics.</summary>
    public class Canvas : Behaviour
    {
        /// <summary>Rebuilds every UI graphic whose mesh is out of date (runs mesh effects such as BaseMeshEffect).</summary>
        public static void ForceUpdateCanvases()
        {
            UI.Graphic.RebuildDirtyGraphics();
        }
    }
}
