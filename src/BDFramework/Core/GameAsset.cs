/*
 * Loads the game's ScriptableObject asset bundles at startup and serves them by name. Init reads
 * the resource JSON "AssetPath" into a list of AssetItem entries and starts LoadAssetFlow.
 * LoadAssetFlow loads each entry in turn with Resources.LoadAsync, logs the entry count after a
 * fixed update, and finally invokes World.I.InitAssetCompletedEvent. GetAsset looks entries up by
 * name, and the Parse helpers pick one named object out of a loaded bundle.
 */
using FightGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace BDFramework.Core
{
    public class GameAsset : MonoBehaviour
    {
        /// <summary>
        /// Null until Init runs, so GetAsset must not be called earlier. Entries exist from Init
        /// on, but their AssetOb stays null until Load reaches them.
        /// </summary>
        AssetPath Assets;

        /// <summary>
        /// Awake
        /// </summary>
        void Awake()
        {
            // Runs before Init, so Assett.I is available by the time Init is called on it.
            Assett.I = this;
        }

        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// 初始化完成事件
        /// </summary>
        public void Init()
        {
            Debug.Log(">>>:加载游戏实体资源配置开始");
            this.Assets = new AssetPath();
            Assets.AssetPaths = new List<AssetItem>();
            // The resource JSON must be an object whose "AssetPath" member is an array of entries,
            // each with string fields "name", "path" and "type".
            LitJson.JsonData json = Jsonn.I.ReadJsonFromResPath("AssetPath");

            var Data = json["AssetPath"];
            // Entries are kept in file order, which is also the order in which Load fetches them
            // and GetAsset searches them.
            for (int i = 0; i < Data.Count; i++)
            {
                string name = (string)Data[i]["name"];
                string path = (string)Data[i]["path"];
                var atItem = new AssetItem();
                atItem.AssetName = name;
                atItem.AssetPath = path;
                // The type is stored as a numeric string and cast to AssetTypeEnum. A non-numeric
                // value makes int.Parse throw. A number with no matching enum member falls to the
                // default case in Load and is never loaded.
                atItem.AssetType = (AssetTypeEnum)int.Parse((string)Data[i]["type"]);
                this.Assets.AssetPaths.Add(atItem);
            }
            // Loading continues over later frames, so Init returns before any asset is ready;
            // completion is signalled by the event at the end of LoadAssetFlow.
            StartCoroutine(LoadAssetFlow());
        }
        IEnumerator LoadAssetFlow()
        {
            // Each yield on a nested coroutine waits for it to finish, so the debug step and the
            // completion event only run after every entry has been tried.
            yield return StartCoroutine( Load());
            yield return StartCoroutine(DebugInfo());
            Debug.Log(">>>:加载游戏实体资源配置完成");
            // Raised even when some entries failed to load; those entries keep a null AssetOb.
            World.I.InitAssetCompletedEvent.Invoke();
        }

        IEnumerator Load()
        {
            // Entries load one at a time in list order, and each yield waits for its request to
            // complete before the next one starts.
            for (int i = 0; i < Assets.AssetPaths.Count; i++)
            {
                
                ResourceRequest re;
                var asset = this.Assets.AssetPaths[i];

                switch (asset.AssetType)
                {
                    case AssetTypeEnum.AnimationAsset:
                        // The load path is AssetPath and AssetName joined with no separator, so
                        // the path needs its own trailing slash. For example, "Config/" and "Hero"
                        // give "Config/Hero", relative to a Resources folder.
                        re= Resources.LoadAsync<BDFramework.Asset.AnimationAsset>(asset.AssetPath + asset.AssetName);
                         yield return re;
                        
                        // A failed load is logged and the loop moves on, leaving AssetOb null for
                        // that entry.
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName+"未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.AnimationAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.ConfigAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.ConfigAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.ConfigAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.MaterialAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.MaterialAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.MaterialAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.PrefabAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.PrefabAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.PrefabAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.SoundAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.SoundAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.SoundAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.SpriteAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.SpriteAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.SpriteAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.TextureAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.TextureAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.TextureAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.AtlasAsset:

                        re = Resources.LoadAsync<BDFramework.Asset.AtlasAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.AtlasAsset)re.asset;
                        }
                        break;
                    case AssetTypeEnum.NavmeshAsset:
                        re = Resources.LoadAsync<BDFramework.Asset.NavmeshAsset>(asset.AssetPath + asset.AssetName);
                        yield return re;
                        if (null == re.asset)
                        {
                            Debug.LogError("资源集：" + asset.AssetName + "未成功加载！");
                        }
                        else
                        {
                            asset.AssetOb = (BDFramework.Asset.NavmeshAsset)re.asset;
                        }
                        break;

                    // NONE and unknown types are skipped without a request or a log.
                    case AssetTypeEnum.NONE:
                        break;
                    default:
                        break;
                }
            }
        }

        IEnumerator DebugInfo()
        {
            // Waits for the next fixed update before logging. The count is the number of entries,
            // including any that failed to load.
            yield return new WaitForFixedUpdate();
            Debug.Log("资源集加载成功数量：" + Assets.AssetPaths.Count);
        }


        /// <summary>
        /// Linear search by exact, case-sensitive name. The stored object is cast to the concrete
        /// bundle type for its AssetType and then to T, so asking with a T that does not match
        /// gives null.
        /// </summary>
        public T GetAsset<T>(string assetName) where T : ScriptableObject
        {
            T t = null;
            foreach (var item in Assets.AssetPaths)
            {
                if (item.AssetName.Equals(assetName))
                {
                    switch (item.AssetType)
                    {
                        case AssetTypeEnum.AnimationAsset:
                            t = item.AssetOb as BDFramework.Asset.AnimationAsset as T;
                            // Every case applies the same two-step cast; the switch only chooses
                            // which concrete type is tried first.
                            break;
                        case AssetTypeEnum.ConfigAsset:
                            t = item.AssetOb as BDFramework.Asset.ConfigAsset as T;
                            break;
                        case AssetTypeEnum.MaterialAsset:
                            t = item.AssetOb as BDFramework.Asset.MaterialAsset as T;
                            break;
                        case AssetTypeEnum.PrefabAsset:
                            t = item.AssetOb as BDFramework.Asset.PrefabAsset as T;
                            break;
                        case AssetTypeEnum.SoundAsset:
                            t = item.AssetOb as BDFramework.Asset.SoundAsset as T;
                            break;
                        case AssetTypeEnum.SpriteAsset:
                            t = item.AssetOb as BDFramework.Asset.SpriteAsset as T;
                            break;
                        case AssetTypeEnum.TextureAsset:
                            t = item.AssetOb as BDFramework.Asset.TextureAsset as T;
                            break;
                        case AssetTypeEnum.AtlasAsset:
                            t = item.AssetOb as BDFramework.Asset.AtlasAsset as T;
                            break;
                        case AssetTypeEnum.NavmeshAsset:
                            t = item.AssetOb as BDFramework.Asset.NavmeshAsset as T;
                            break;
                        case AssetTypeEnum.NONE:
                            break;
                        default:
                            break;
                    }
                    // Returns on the first name match even when the load or cast left it null, so
                    // later entries with the same name are never reached.
                    return t;
                }
            }
            // No entry has that name.
            return null;
        }

        /// <summary>
        /// Returns the clip stored under the given name in an animation bundle, or null. The
        /// reference is returned directly, not copied.
        /// </summary>
        AnimationClip ParseAnimationAsset(BDFramework.Asset.AnimationAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_AnimationName.Equals(obname))
                {
                    return item.AnimationOb;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text stored under the matching config name, or null.
        /// </summary>
        string ParseConfigAsset(BDFramework.Asset.ConfigAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_ConfigName.Equals(obname))
                {
                    return item.ConfigOb;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the stored material itself, shared rather than copied.
        /// </summary>
        Material ParseMaterialAsset(BDFramework.Asset.MaterialAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_MaterialName.Equals(obname))
                {
                    return item.MaterialOb;
                }
            }
            return null;
        }

        /// <summary>
        /// Each call instantiates a new GameObject from the stored prefab, so the caller owns each
        /// copy.
        /// </summary>
        GameObject ParsePrefabAsset(BDFramework.Asset.PrefabAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_PrefabItemName.Equals(obname))
                {
                    return GameObject.Instantiate(item.PrefabItemOb);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the stored clip for the matching sound name, or null.
        /// </summary>
        AudioClip ParseSoundAsset(BDFramework.Asset.SoundAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_SoundItemName.Equals(obname))
                {
                    return item.SoundtemOb;
                }
            }
            return null;
        }

        /// <summary>
        /// Like the prefab helper, returns a fresh instance of the matching sprite rather than the
        /// stored one.
        /// </summary>
        Sprite ParseSpriteAsset(BDFramework.Asset.SpriteAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_SpriteName.Equals(obname))
                {
                    return GameObject.Instantiate(item.SpriteOb);
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a new copy of the matching texture on every call.
        /// </summary>
        Texture2D ParseTextureAsset(BDFramework.Asset.TextureAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_TextureItemName.Equals(obname))
                {
                    return GameObject.Instantiate(item.TextureItemOb);
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the prefab, sprite and texture helpers, returns the stored atlas itself, so every
        /// caller shares one object.
        /// </summary>
        UnityEngine.U2D.SpriteAtlas ParseAtlasAsset(BDFramework.Asset.AtlasAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_AtlasItemName.Equals(obname))
                {
                     return    item.AtlasItemOb;
                    
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the shared NavMeshData for the matching name, or null.
        /// </summary>
        UnityEngine.AI.NavMeshData ParseNavmeshAsset(BDFramework.Asset.NavmeshAsset at, string obname)
        {
            foreach (var item in at.m_Assets)
            {
                if (item.m_NavmeshItemName.Equals(obname))
                {
                    return item.NavmeshItemOb;

                }
            }
            return null;
        }
    }

    /// <summary>
    /// Wrapper holding the entry list built by Init.
    /// </summary>
    public class AssetPath
    {
        /// <summary>
        /// 资源项列表
        /// </summary>
        public List<AssetItem> AssetPaths;
    }

    /// <summary>
    /// One row of the asset JSON. AssetOb is filled by Load and stays null if loading failed.
    /// </summary>
    public class AssetItem
    {
        public string AssetName;
        public AssetTypeEnum AssetType;
        public string AssetPath;
        public ScriptableObject AssetOb;
    }

}
