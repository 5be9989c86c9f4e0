/*
 * Unity ScriptableObject containers, one per asset kind (materials, sprite atlases, config text,
 * navmesh data, prefabs, sounds, sprites and textures), each keeping a list of name-and-object
 * entries. Each container is paired with a [Serializable] item class whose public fields Unity
 * saves with the asset, so entries can be edited in the inspector. Nothing here requires names to
 * be unique or non-empty, and duplicate entries are kept as entered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace BDFramework.Asset
{
    public class MaterialAsset : ScriptableObject
    {
        [SerializeField]
        public List<MaterialItem> m_Assets = new List<MaterialItem>();
    }

    [System.Serializable]
    public class MaterialItem
    {
        public string m_MaterialName;

        public Material MaterialOb;
    }

    public class AtlasAsset : ScriptableObject
    {
        [SerializeField]
        public List<AtlasItem> m_Assets = new List<AtlasItem>();
    }

    [System.Serializable]
    public class AtlasItem
    {
        public string m_AtlasItemName;

        public SpriteAtlas AtlasItemOb;
    }

    public class ConfigAsset : ScriptableObject
    {
        [SerializeField]
        public List<ConfigItem> m_Assets = new List<ConfigItem>();
    }

    [System.Serializable]
    public class ConfigItem
    {
        public string m_ConfigName;

        /// <summary>
        /// Unlike the other item types, this payload is a plain string rather than a reference to a
        /// Unity object.
        /// </summary>
        public string ConfigOb;
    }
    public class NavmeshAsset : ScriptableObject
    {
        [SerializeField]
        public List<NavmeshItem> m_Assets = new List<NavmeshItem>();
    }

    [System.Serializable]
    public class NavmeshItem
    {
        public string m_NavmeshItemName;

        public UnityEngine.AI.NavMeshData NavmeshItemOb;
    }
    public class PrefabAsset : ScriptableObject
    {
        [SerializeField]
        public List<PrefabItem> m_Assets = new List<PrefabItem>();
    }

    [System.Serializable]
    public class PrefabItem
    {
        public string m_PrefabItemName;

        public GameObject PrefabItemOb;
    }

    public class SoundAsset : ScriptableObject
    {
        [SerializeField]
        public List<SoundItem> m_Assets = new List<SoundItem>();
    }

    [System.Serializable]
    public class SoundItem
    {
        public string m_SoundItemName;

        /// <summary>
        /// Loop is stored per entry, so the same clip listed twice can carry different loop
        /// settings.
        /// </summary>
        public bool Loop;

        public AudioClip SoundtemOb;
    }

    public class SpriteAsset : ScriptableObject
    {
        [SerializeField]
        public List<SpriteItem> m_Assets = new List<SpriteItem>();
    }

    [System.Serializable]
    public class SpriteItem
    {
        public string m_SpriteName;

        public Sprite SpriteOb;
    }

    public class TextureAsset : ScriptableObject
    {
        [SerializeField]
        public List<TextureItem> m_Assets = new List<TextureItem>();
    }

    [System.Serializable]
    public class TextureItem
    {
        public string m_TextureItemName;

        /// <summary>
        /// Unity serializes the texture field as a reference to the texture asset, not as pixel
        /// data inside this asset.
        /// </summary>
        public Texture2D TextureItemOb;
    }
}
