// Part of the stand-in for the Unity engine (this project's own code, not Unity's): inspector attributes, Space, TextAnchor, and the UnityEngine.AI / U2D / SocialPlatforms.Impl types the game names.
using System;

namespace UnityEngine
{
    /// <summary>Makes a non-public field serialized (copied by Instantiate, settable from prefab data).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>Hides a field in the inspector; it is still serialized.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public enum Space
    {
        World = 0,
        Self = 1
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerCenter = 7,
        LowerRight = 8
    }
}

namespace UnityEngine.AI
{
    /// <summary>Baked navigation mesh data (only held as a reference by the game).</summary>
    public sealed class NavMeshData : Object
    {
    }
}

namespace UnityEngine.U2D
{
    /// <summary>A sprite atlas (only held as a reference by the game).</summary>
    public class SpriteAtlas : Object
    {
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // The game imports this namespace without using anything from it; this type makes the namespace exist.
    internal static class SocialPlatformsPlaceholder
    {
    }
}
