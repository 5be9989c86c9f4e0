/*
 * Runs the shop panel, where the player browses skins and weapons, previews a model, and equips,
 * composes, buys or earns gold for the selected entry. Awake wires a shared click cooldown onto
 * the five action buttons. Enabling the panel builds the skin tab from the config tables and the
 * player archive, and disabling it destroys all list items. The skin and weapon tabs share
 * ContentRoot, so each refresh destroys the other tab's items before building its own. An item
 * click records its id and kind in CurCommonData and CurVideoData. The equip, buy and video
 * handlers then read those targets and write straight into the PlayerArchive data.
 */
using UnityEngine;
using UnityEngine.UI;
using BDFramework;
using BDFramework.Asset;
using System.Collections.Generic;
using BDFramework.Core;
using DG.Tweening;
using System.Linq;

namespace FightGame
{
    /// <summary>
    /// MonoBehaviour for the shop panel. Its public fields are scene references used without null
    /// checks. The five action buttons need a Button component, and the item templates need a
    /// Button, an Image and named children such as Model, bg and Choose, which are looked up with
    /// transform.Find.
    /// </summary>
    public class ShopUI : MonoBehaviour
    {
        /// <summary>
        /// 内容根节点
        /// </summary>
        public GameObject ContentRoot;
        /// <summary>
        /// 皮肤单体Item
        /// </summary>
        public GameObject SkinInsItem;
        /// <summary>
        /// 武器单体Item
        /// </summary>
        public GameObject WeaponInsItem;

        /// <summary>
        /// 装备按钮
        /// </summary>
        public GameObject EquipButton;
        /// <summary>
        /// 视频按钮
        /// </summary>
        public GameObject VideoButton;
        /// <summary>
        /// 购买按钮
        /// </summary>
        public GameObject BuyButton;
        /// <summary>
        /// 幸运抽奖图标
        /// </summary>
        public GameObject LuckyDrawButton_Video;
        /// <summary>
        /// Gold-priced counterpart of LuckyDrawButton_Video. The skin click handler shows one or
        /// the other, depending on whether the player's gold covers the current daily price.
        /// </summary>
        public GameObject LuckyDrawButton_Gold;
        /// <summary>
        /// 模型位置
        /// </summary>
        public GameObject MobelPos;
        /// <summary>
        /// 武器按钮
        /// </summary>
        public GameObject WeaponBtn;
        /// <summary>
        /// 颜色按钮
        /// </summary>
        public GameObject ColorBtn;

        /// <summary>
        /// 武器攻击力
        /// </summary>
        public Text AttackValue;
        /// <summary>
        /// 攻击范围
        /// </summary>
        public Text AttackRangeValue;
        /// <summary>
        /// 金币数
        /// </summary>
        public Text mGold;

        /// <summary>
        /// Set true by InitUi, so the first OnEnable after Awake skips RefreshUI. That call flips
        /// it back to false, and every later enable refreshes.
        /// </summary>
        bool IsFirstShowBol = false;
        /// <summary>
        /// 皮肤数据
        /// </summary>
        SkinEx m_SkinEx;
        /// <summary>
        /// 武器数据
        /// </summary>
        WeaponEx m_WeaponEx;

        /// <summary>
        /// 数据类型
        /// </summary>
        public enum ButtonDataType
        {
            /// <summary>
            /// Chooses which list, m_SkinEx or m_WeaponEx, the equip, video and buy handlers act
            /// on. As the first member it is also the default value of ButtonData.m_Type.
            /// </summary>
            SKIN,
            WEAPON,
        }

        /// <summary>
        /// 按钮数据
        /// </summary>
        public class ButtonData
        {
            /// <summary>
            /// ID
            /// </summary>
            public int ConfigId;

            /// <summary>
            /// 类型
            /// </summary>
            public ButtonDataType m_Type;
        }

        /// <summary>
        /// 皮肤列表数据
        /// </summary>
        public class SkinEx
        {
            /// <summary>
            /// One entry per TbSkin row, in table order. The list is rebuilt only when it is empty
            /// and is emptied by DisposeSkinUI.
            /// </summary>
            public List<SkinUIItemData> ItemDatas = new List<SkinUIItemData>();
        }

        /// <summary>
        /// 皮肤单体数据
        /// </summary>
        public class SkinUIItemData
        {
            public int UIItemId;
            /// <summary>
            /// The cloned list item. Destroying it in DisposeSkinUI also removes Model, which is
            /// parented under its Model child.
            /// </summary>
            public GameObject EnityGb;
            /// <summary>
            /// Prefab name from the config row. It is used to look up the model prefab in
            /// PrefabAsset, both for the thumbnail and for the preview under MobelPos.
            /// </summary>
            public string SkinName;
            public int ConfigSkinId;
            /// <summary>
            /// Goods id of this skin's shard item, taken from the config Shardid and matched
            /// against GoodsId in the player's Goods list.
            /// </summary>
            public int ConfigSkinDericeId;
            /// <summary>
            /// Shards required to compose the skin; also the denominator of the progress slider.
            /// </summary>
            public int NeedSkinDericeCount;
            public int SkinDericeCount;
            /// <summary>
            /// True when the skin is locked but the player holds at least NeedSkinDericeCount
            /// shards of it. It drives the bg1 marker and the compose button.
            /// </summary>
            public bool IsPlayerExchange;
            public bool IsPlayerUnLock;
            public bool IsPlayerEquipp;
            public GameObject Model;
        }

        /// <summary>
        /// 武器列表数据
        /// </summary>
        public class WeaponEx
        {
            /// <summary>
            /// One entry per TbWeapon row, in table order, built and torn down the same way as the
            /// skin list.
            /// </summary>
            public List<WeaponUIItemData> ItemDatas = new List<WeaponUIItemData>();
        }

        /// <summary>
        /// 武器单体数据
        /// </summary>
        public class WeaponUIItemData
        {
            public int UIItemId;
            public GameObject EnityGb;
            public string WeaponName;
            public int ConfigWeaponId;
            /// <summary>
            /// Gold cost, shown on a locked item and on the buy button, and compared against
            /// PlayGoldNum.
            /// </summary>
            public int NeedGoldCount;
            public int WeaponAttack;
            /// <summary>
            /// Shown with an m suffix in AttackRangeValue.
            /// </summary>
            public float WeaponAttackRange;
            public bool IsPlayerUnLock;
            public bool IsPlayerEquipp;
            /// <summary>
            /// Marks the weapon clicked last, so the next click can restore its background. It
            /// starts true for the equipped weapon.
            /// </summary>
            public bool IsPlayerOnClick;
            public GameObject Model;
        }

        /// <summary>
        /// Target of the equip and buy buttons: a config id plus whether it is a skin or a weapon.
        /// Every item click overwrites it.
        /// </summary>
        ButtonData CurCommonData;
        /// <summary>
        /// Target of the video button. Item clicks set it to the same values as CurCommonData.
        /// </summary>
        ButtonData CurVideoData;

        /// <summary>
        /// Unity calls Awake before the first OnEnable on the same object, so InitUi has built the
        /// lists and set IsFirstShowBol before the enable logic below runs.
        /// </summary>
        private void Awake()
        {
            InitUi();
        }

        // Use this for initialization
        void Start()
        {
          
        }

        /// <summary>
        /// The first enable after Awake only clears IsFirstShowBol. Every later enable runs
        /// RefreshUI, which rebuilds the skin tab and the gold label from the archive.
        /// </summary>
        private void OnEnable()
        {
            if (IsFirstShowBol)
            {
                IsFirstShowBol = !IsFirstShowBol;
                return;
            }
            if (!IsFirstShowBol)
            {
                RefreshUI();
            }
        }

        /// <summary>
        /// Destroys every skin and weapon list item when the panel is disabled. This empties both
        /// lists, so the next refresh rebuilds them from current archive data.
        /// </summary>
        private void OnDisable()
        {
            DisposeUI();
        }

        /// <summary>
        /// Seconds accumulated while the action buttons are blocked; reset to 0 whenever they are
        /// re-enabled.
        /// </summary>
        float ClickTime = 0;
        /// <summary>
        /// Set by OnClick while the action buttons are disabled, and cleared by Update once
        /// ClickTime passes its limit.
        /// </summary>
        bool IsClick = false;

        //按钮点击的cd时间
        private void Update()
        {
            // During the cooldown the Button components are disabled while their GameObjects stay
            // active, so the buttons stay visible but ignore presses. Once the accumulated time
            // passes the limit, the counter resets, all five buttons are re-enabled and the
            // cooldown ends.
            if (IsClick)
            {
                ClickTime += Time.deltaTime;
                if (ClickTime >1)
                {
                    ClickTime = 0;
                    EquipButton.GetComponent<Button>().enabled = true;
                    VideoButton.GetComponent<Button>().enabled = true;
                    BuyButton.GetComponent<Button>().enabled = true;
                    LuckyDrawButton_Video.GetComponent<Button>().enabled = true;
                    LuckyDrawButton_Gold.GetComponent<Button>().enabled = true;
                    IsClick = false;
                }
            }
            if (IsClick)
            {
                ClickTime += Time.deltaTime;
                if (ClickTime > 0.5f)
                {
                    ClickTime = 0;
                    EquipButton.GetComponent<Button>().enabled = true;
                    VideoButton.GetComponent<Button>().enabled = true;
                    BuyButton.GetComponent<Button>().enabled = true;
                    LuckyDrawButton_Video.GetComponent<Button>().enabled = true;
                    LuckyDrawButton_Gold.GetComponent<Button>().enabled = true;
                    IsClick = false;
                }
            }
        }
        /// <summary>
        /// Starts the shared cooldown. InitUi registers it on all five action buttons, so pressing
        /// any one of them blocks the rest until Update re-enables them.
        /// </summary>
        public void OnClick()
        {
            IsClick = true;
            EquipButton.GetComponent<Button>().enabled = false;
            VideoButton.GetComponent<Button>().enabled = false;
            BuyButton.GetComponent<Button>().enabled = false;
            LuckyDrawButton_Video.GetComponent<Button>().enabled = false;
            LuckyDrawButton_Gold.GetComponent<Button>().enabled = false;
        }
        /// <summary>
        /// UI初始化
        /// </summary>
        public void InitUi()
        {
            // Creates fresh skin and weapon lists. Both the dispose and the refresh methods
            // dereference these lists, so InitUi must run before any of them.
            m_SkinEx = new SkinEx();
            m_SkinEx.ItemDatas = new List<SkinUIItemData>();
            // Arms the first-show skip in OnEnable.
            IsFirstShowBol = true;

            m_WeaponEx = new WeaponEx();
            m_WeaponEx.ItemDatas = new List<WeaponUIItemData>();

            //存档的玩家数据
            PlayerArchive m_Player = Archive.I.GetArchive<PlayerArchive>();

            // Both targets exist from the start, so the handlers' null checks pass even before any
            // item is clicked. In that case ConfigId is 0 and m_Type is SKIN, the enum default.
            CurVideoData = new ButtonData();
            CurCommonData = new ButtonData();

            // Each AddListener call adds another listener, so calling InitUi a second time would
            // make every press run OnClick twice.
            EquipButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick();
            });
            VideoButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick();
            });
            BuyButton.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick();
            });
            LuckyDrawButton_Video.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick();
            });
            LuckyDrawButton_Gold.GetComponent<Button>().onClick.AddListener(() =>
            {
                OnClick();
            });
        }
        /// <summary>
        /// 刷新UI
        /// </summary>
        private void RefreshUI()
        {
            // Opens on the skin tab and shows the archive's current gold count.
            RefreshSkinUI();
            PlayerArchive m_Player = Archive.I.GetArchive<PlayerArchive>();
            mGold.text = m_Player.m_PlayerData.PlayGoldNum.ToString();
        }

        /// <summary>
        /// 销毁当前窗口UI
        /// </summary>
        private void DisposeUI()
        {
            // Tears down both lists. Each dispose destroys the item objects and empties its list.
            DisposeSkinUI();
            DisposeWeaponUI();
        }

        #region 皮肤相关功能

        /// <summary>
        /// 刷新皮肤UI
        /// </summary>
        public void RefreshSkinUI()
        {
            //当旧的数据被清空后，这里使用代码清理
            DisposeWeaponUI();

            //设置按钮状态
            LuckyDrawButton_Video.SetActive(false);
            // All action buttons start hidden, and the item click that follows decides which one
            // to show. DisposeWeaponUI runs first because both tabs parent their items under
            // ContentRoot.
            LuckyDrawButton_Gold.SetActive(false);
            EquipButton.SetActive(false);
            VideoButton.SetActive(false);
            BuyButton.SetActive(false);

            // The child named Click marks the active tab: on for the skin tab (ColorBtn), off for
            // the weapon tab. RefreshWeaponUI sets the reverse.
            WeaponBtn.transform.Find("Click").gameObject.SetActive(false);
            ColorBtn.transform.Find("Click").gameObject.SetActive(true);

            //改写btn的背景皮肤
            SpriteAsset WeaponBtnSP = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
            // Finds the tab icon by sprite name in the SpriteAsset list and clones it with
            // Instantiate before assigning it. If no entry has that name, FirstOrDefault yields
            // null and reading SpriteOb throws.
            Sprite sprite = GameObject.Instantiate(WeaponBtnSP.m_Assets.Where(x => x.m_SpriteName.Equals("Click _Bg_Icon_Skin")).FirstOrDefault().SpriteOb);
            ColorBtn.transform.Find("Icon").GetComponent<Image>().sprite = sprite;
            WeaponBtn.transform.Find("Describe").gameObject.SetActive(false);

            //配置皮肤数据
            int Count = Config.I.GameTables.TbSkin.DataList.Count;
            // Items are built only when the list is empty, which is on first show or after
            // DisposeSkinUI. Otherwise the existing items and the flags they carry are reused as
            // they are.
            if (m_SkinEx == null || m_SkinEx.ItemDatas.Count == 0)
            {
                PlayerArchive Play = Archive.I.GetArchive<PlayerArchive>();
                // Builds one list item per TbSkin row, so index i of ItemDatas corresponds to row
                // i.
                for (int i = 0; i < Count; i++)
                {
                    //配置的皮肤类型
                    var ConfigSkin = Config.I.GameTables.TbSkin.DataList[i];

                    //皮肤的Item
                    GameObject SkinObj = Object.Instantiate(SkinInsItem, ContentRoot.transform);
                    SkinUIItemData SD = new SkinUIItemData();
                    SD.UIItemId = SkinObj.GetInstanceID();
                    SD.EnityGb = SkinObj;
                    SD.IsPlayerUnLock = false;
                    SD.IsPlayerEquipp = false;
                    SD.IsPlayerExchange = false;
                    // The id, shard goods id, required shard count and prefab name all come from
                    // the same TbSkin row as ConfigSkin.
                    SD.ConfigSkinId = Config.I.GameTables.TbSkin.DataList[i].Id;
                    SD.ConfigSkinDericeId = Config.I.GameTables.TbSkin.DataList[i].Shardid;
                    SD.NeedSkinDericeCount = Config.I.GameTables.TbSkin.DataList[i].Shard;
                    SD.SkinName = Config.I.GameTables.TbSkin.DataList[i].Prefabname;
                    // The thumbnail is a clone of the PrefabAsset entry whose name equals the
                    // row's Prefabname. It is parented under the item's Model child and given the
                    // row's Scale and Rotation.
                    GameObject skinprefab = Object.Instantiate(BDFramework.Assett.I.GetAsset<PrefabAsset>("PrefabAsset").m_Assets
                        .Where(x => x.m_PrefabItemName.Equals(SD.SkinName))
                        .FirstOrDefault().PrefabItemOb, SD.EnityGb.transform.Find("Model"));
                    skinprefab.transform.localScale = Config.I.GameTables.TbSkin.DataList[i].Scale;
                    Vector3 vector3 = Config.I.GameTables.TbSkin.DataList[i].Rotation;
                    skinprefab.transform.Rotate(vector3);
                    SD.Model = skinprefab;

                    //判断玩家已解锁还是未解锁
                    bool IsUnLock = false;

                    // The skin counts as unlocked when any SkinData in the archive has this id. It
                    // counts as equipped only if that id is also PCS.SkinID. The search stops at
                    // the first match.
                    if (Play.m_PlayerData.Skins.Count > 0)
                    {
                        for (int j = 0; j < Play.m_PlayerData.Skins.Count; j++)
                        {
                            //玩家拥有数据，添加解锁状态
                            if (Play.m_PlayerData.Skins[j].SkinId == SD.ConfigSkinId)
                            {
                                if (Play.m_PlayerData.PCS.SkinID == SD.ConfigSkinId)
                                    SD.IsPlayerEquipp = true;
                                IsUnLock = true;
                                break;
                            }
                        }
                    }

                    // Owned skins hide the bg overlay that carries the shard count and slider.
                    if (IsUnLock)
                    {
                        SD.IsPlayerUnLock = true;
                        SD.EnityGb.transform.Find("bg").gameObject.SetActive(false);
                    }
                    else
                    {
                        // A locked skin is exchangeable when some Goods entry has the shard id and
                        // a Count of at least the required amount. For example, Count 10 with
                        // NeedSkinDericeCount 10 qualifies, while 9 does not.
                        bool IsExchange = false;
                        SD.IsPlayerUnLock = false;
                        if (Play.m_PlayerData.Goods.Count > 0)
                        {
                            for (int j = 0; j < Play.m_PlayerData.Goods.Count; j++)
                            {
                                GoodsData Goods = Play.m_PlayerData.Goods[j];
                                if (Goods.GoodsId == SD.ConfigSkinDericeId && Goods.Count >= SD.NeedSkinDericeCount)
                                {
                                    IsExchange = true;
                                    break;
                                }
                            }
                        }
                        if (IsExchange)
                        {
                            SD.IsPlayerExchange = true;
                        }
                    }

                    // SD is declared inside the loop, so each lambda captures its own item rather
                    // than the last one built.
                    SkinObj.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnClickSkinItemBtn(SD);
                    });

                    SkinObj.gameObject.SetActive(true);

                    //保存数据
                    m_SkinEx.ItemDatas.Add(SD);
                    // Reads the Count of the first Goods entry with this shard id, defaulting to 0
                    // when the player has none. The progress display below uses it.
                    int SkinShardCount = 0;
                    for (int j = 0; j < Play.m_PlayerData.Goods.Count; j++)
                    {
                        if (Play.m_PlayerData.Goods[j].GoodsId == SD.ConfigSkinDericeId)
                        {
                            SkinShardCount = Play.m_PlayerData.Goods[j].Count;
                            break;
                        }
                    }

                    if (IsUnLock)
                    {
                        SkinObj.transform.Find("bg").gameObject.SetActive(false);
                    }
                    else
                    {
                        // Locked skins show held/needed shards. With 3 held and 10 needed, the
                        // text reads 3/10 and the slider gets 3/10 = 0.3. The float cast prevents
                        // integer division, which would give 0.
                        SkinObj.transform.Find("bg").Find("Count").GetComponent<Text>().text = SkinShardCount.ToString() + "/" + SD.NeedSkinDericeCount.ToString();
                        SkinObj.transform.Find("bg").Find("Slider").GetComponent<Slider>().value = (float)SkinShardCount / SD.NeedSkinDericeCount;
                    }
                    // bg1 is shown only for exchangeable skins and hidden otherwise. Clicking such
                    // an item hides it again in OnClickSkinItemBtn.
                    if (SD.IsPlayerExchange)
                    {
                        SD.EnityGb.transform.Find("bg1").gameObject.SetActive(true);
                    }
                    else
                    {
                        SkinObj.transform.Find("bg1").gameObject.SetActive(false);
                    }
                    // Choose starts hidden on every new item; only the equipped item gets it back
                    // in the loop below.
                    SkinObj.transform.Find("Choose").gameObject.SetActive(false);
                }
            }

            // Indexes ItemDatas by the config count, so it relies on the list holding one entry
            // per TbSkin row, as the build loop creates. The first equipped skin is selected as if
            // it had been clicked, and the method returns there.
            for (int i = 0; i < Count; i++)
            {
                if (m_SkinEx.ItemDatas[i].IsPlayerEquipp)
                {
                    // Invoking the item's onClick runs OnClickSkinItemBtn for it, which sets the
                    // preview model, the action button and both targets. The OnClick cooldown is
                    // not triggered, because it is registered only on the five action buttons.
                    m_SkinEx.ItemDatas[i].EnityGb.GetComponent<Button>().onClick.Invoke();
                    // Applied after the click handler, because that handler leaves the equipped
                    // item's background untouched.
                    Sprite sprite1 = GameObject.Instantiate(WeaponBtnSP.m_Assets.Where(x => x.m_SpriteName.Equals("Equipp")).FirstOrDefault().SpriteOb);
                    m_SkinEx.ItemDatas[i].EnityGb.GetComponent<UnityEngine.UI.Image>().sprite = sprite1;
                    m_SkinEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(true);
                    // DOTween grows the item to 1.1 on x and y over 0.1 s, the same selection
                    // scale the click handler uses.
                    m_SkinEx.ItemDatas[i].EnityGb.transform.DOScale(new Vector3(1.1f, 1.1f, 1.0f), 0.1f);
                    // With no equipped skin the loop ends without selecting anything. All action
                    // buttons then stay hidden and both targets keep their previous values.
                    return;
                }
            }
        }

        /// <summary>
        /// 点击单个皮肤
        /// </summary>
        /// <param name="data"></param>
        public void OnClickSkinItemBtn(SkinUIItemData data)
        {
            // Runs when a skin item is clicked, either directly or through onClick.Invoke from
            // RefreshSkinUI. Both selection sprites are looked up and cloned before the null
            // check, so a missing sprite name throws even when data is null.
            PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();

            //重设sprite
            //选中
            SpriteAsset chooseAsset = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
            SpriteItem choosespriteItem = chooseAsset.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_Click")).FirstOrDefault();
            var no_choosespriteItem = chooseAsset.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_NoClick")).FirstOrDefault();
            Sprite sprite = GameObject.Instantiate(choosespriteItem.SpriteOb);
            Sprite sprite1 = GameObject.Instantiate(no_choosespriteItem.SpriteOb);

            // Backgrounds: the clicked item gets the selected sprite unless it is the equipped
            // skin. Every other item except the equipped one gets the unselected sprite, so the
            // equipped item keeps its Equipp sprite.
            if (data != null)
            {
                //选择改变状态，替换背景图
                if (data.ConfigSkinId != Player.m_PlayerData.PCS.SkinID)
                    data.EnityGb.GetComponent<Image>().sprite = sprite;
                //重置其他数据
                for (int j = 0; j < m_SkinEx.ItemDatas.Count; j++)
                {
                    //已装备
                    if (m_SkinEx.ItemDatas[j].ConfigSkinId != data.ConfigSkinId && m_SkinEx.ItemDatas[j].ConfigSkinId != Player.m_PlayerData.PCS.SkinID)
                        m_SkinEx.ItemDatas[j].EnityGb.GetComponent<Image>().sprite = sprite1;
                }
                //销毁之前的模型
                for (int j = 0; j < MobelPos.transform.childCount; j++)
                {
                    // Clears the preview by destroying every child of MobelPos. Unity defers
                    // Destroy to the end of the frame, so childCount stays stable while the loop
                    // indexes through it.
                    Destroy(MobelPos.transform.GetChild(j).gameObject);
                }

                // Clicking an exchangeable skin hides its bg1 marker. IsPlayerExchange stays set,
                // so the compose button is still offered.
                if (data.IsPlayerExchange)
                {
                    data.EnityGb.transform.Find("bg1").gameObject.SetActive(false);
                }

                //修改UI ↑
                //生成新的皮肤模型
                for (int i = 0; i < m_SkinEx.ItemDatas.Count; i++)
                {
                    // Every item tweens back to scale 1, then the clicked one tweens to 1.1; both
                    // tweens last 0.1 s.
                    m_SkinEx.ItemDatas[i].EnityGb.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
                }

                data.EnityGb.transform.DOScale(new Vector3(1.1f, 1.1f, 1.0f), 0.1f);

                // The preview is a new clone of the same prefab, parented under MobelPos at scale
                // 300, so it is much larger than the thumbnail.
                GameObject skinprefab = Object.Instantiate(BDFramework.Assett.I.GetAsset<PrefabAsset>("PrefabAsset").m_Assets
                    .Where(x => x.m_PrefabItemName.Equals(data.SkinName))
                    .FirstOrDefault().PrefabItemOb, MobelPos.transform);
                skinprefab.transform.localScale = new Vector3(300, 300, 300);

                // Applies the Rotation of each TbSkin row whose Prefabname equals the skin name.
                // With one matching row that is a single rotation; with several, the rotations are
                // applied one after another.
                for (int j = 0; j < Config.I.GameTables.TbSkin.DataList.Count; j++)
                {
                    if (data.SkinName == Config.I.GameTables.TbSkin.DataList[j].Prefabname)
                    {
                        skinprefab.transform.Rotate(Config.I.GameTables.TbSkin.DataList[j].Rotation);
                    }
                }

                //修改按钮状态，并切换按钮显示模式
                for (int i = 0; i < m_SkinEx.ItemDatas.Count; i++)
                {
                    //配置透传可知是否解锁
                    if (m_SkinEx.ItemDatas[i].ConfigSkinDericeId == data.ConfigSkinDericeId)
                    {
                        //存档的玩家数据
                        if (m_SkinEx.ItemDatas[i].IsPlayerUnLock)
                        {
                            // An unlocked skin gets the equip button. When it is not yet equipped,
                            // the button is active and shows the equip label; when it is equipped,
                            // the Gray overlay and the equipped label are shown. The enclosing
                            // loop matches items by shard id and stops at the first match.
                            if (!m_SkinEx.ItemDatas[i].IsPlayerEquipp)
                            {
                                LuckyDrawButton_Video.SetActive(false);
                                LuckyDrawButton_Gold.SetActive(false);
                                EquipButton.SetActive(true);
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(false);
                                EquipButton.transform.Find("Gray").gameObject.SetActive(false);
                                EquipButton.transform.Find("Text").GetComponent<Text>().text = "装  备";
                            }
                            else
                            {
                                LuckyDrawButton_Video.SetActive(false);
                                LuckyDrawButton_Gold.SetActive(false);
                                EquipButton.SetActive(true);
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(false);
                                EquipButton.transform.Find("Gray").gameObject.SetActive(true);
                                EquipButton.transform.Find("Text").GetComponent<Text>().text = "已装备";
                            }
                        }
                        else
                        {
                            // Locked skins never show the equip button. They get the compose
                            // button when enough shards are held, and otherwise a lucky-draw
                            // button.
                            EquipButton.SetActive(false);

                            //碎片是否足够，刷新数量
                            //判断碎片是否足够合成
                            if (m_SkinEx.ItemDatas[i].IsPlayerExchange)
                            {
                                LuckyDrawButton_Video.SetActive(false);
                                LuckyDrawButton_Gold.SetActive(false);
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(true);
                                // The buy button doubles as the compose button here. For a SKIN
                                // target, OnClickBuyBtn spends the shards.
                                BuyButton.transform.Find("Text").GetComponent<Text>().text = "合成";
                            }
                            else
                            {
                                BuyButton.SetActive(false);

                                // If the login archive reports that this session crossed midnight,
                                // the daily draw counter restarts at 1. The flag is cleared so the
                                // reset happens only once.
                                if (Archive.I.GetArchive<LoginTimeArchive>().m_LoginTimeData.IsSpanZeroHourInThisLogin)
                                {
                                    Player.m_PlayerData.PlayerLuckCount = 1;
                                    Archive.I.GetArchive<LoginTimeArchive>().m_LoginTimeData.IsSpanZeroHourInThisLogin = false;
                                }
                                // Clamps the counter to the number of TbDailyPurchase rows. With 3
                                // rows, a counter of 5 becomes 3, so the row whose Count is 3
                                // prices every further draw.
                                if (Player.m_PlayerData.PlayerLuckCount >= Config.I.GameTables.TbDailyPurchase.DataList.Count)
                                    Player.m_PlayerData.PlayerLuckCount = Config.I.GameTables.TbDailyPurchase.DataList.Count;
                                for (int j = 0; j < Config.I.GameTables.TbDailyPurchase.DataList.Count; j++)
                                {
                                    // The row whose Count equals the counter supplies the price.
                                    // Price is a string parsed with int.Parse, which throws on
                                    // non-numeric text. If gold covers the price, the gold button
                                    // shows it; otherwise the video button appears. With no
                                    // matching row, neither appears.
                                    if (Player.m_PlayerData.PlayerLuckCount == Config.I.GameTables.TbDailyPurchase.DataList[j].Count)
                                    {
                                        if (Player.m_PlayerData.PlayGoldNum >=
                                            int.Parse(Config.I.GameTables.TbDailyPurchase.DataList[j].Price))
                                        {
                                                LuckyDrawButton_Gold.transform.Find("Text").GetComponent<Text>().text =
                                                Config.I.GameTables.TbDailyPurchase.DataList[j].Price;
                                            LuckyDrawButton_Video.SetActive(false);
                                            LuckyDrawButton_Gold.SetActive(true);
                                        }
                                        else
                                        {
                                            LuckyDrawButton_Video.SetActive(true);
                                            LuckyDrawButton_Gold.SetActive(false);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }


                //保存数据
                CurVideoData.ConfigId = data.ConfigSkinId;
                // Records the clicked skin as the target for the equip, buy and video handlers.
                CurVideoData.m_Type = ButtonDataType.SKIN;

                CurCommonData.ConfigId = data.ConfigSkinId;
                CurCommonData.m_Type = ButtonDataType.SKIN;
            }
        }

        /// <summary>
        /// 销毁皮肤列表的内存数据
        /// </summary>
        private void DisposeSkinUI()
        {
            // Destroys each item's GameObject, which also removes its thumbnail model, then clears
            // the list so the next RefreshSkinUI rebuilds it. Null entries are skipped.
            if (m_SkinEx.ItemDatas != null)
            {
                int len = m_SkinEx.ItemDatas.Count;
                for (int i = 0; i < len; i++)
                {
                    if (m_SkinEx.ItemDatas[i] != null)
                    {
                        GameObject.Destroy(m_SkinEx.ItemDatas[i].EnityGb);
                    }
                }
                //清空列表
                m_SkinEx.ItemDatas.Clear();
            }
        }
        #endregion

        #region 武器相关功能

        /// <summary>
        /// 刷新武器UI
        /// </summary>
        public void RefreshWeaponUI()
        {
            //当旧的数据被清空后，这里使用代码清理
            DisposeSkinUI();

            //设置按钮状态
            LuckyDrawButton_Video.SetActive(false);
            // Mirrors the skin tab setup. The skin items have already been destroyed and all
            // actions are hidden. The weapon tab is marked active, its Describe panel is shown,
            // and the skin tab icon switches to its unselected sprite.
            LuckyDrawButton_Gold.SetActive(false);
            EquipButton.SetActive(false);
            VideoButton.SetActive(false);
            BuyButton.SetActive(false);


            WeaponBtn.transform.Find("Click").gameObject.SetActive(true);
            ColorBtn.transform.Find("Click").gameObject.SetActive(false);
            WeaponBtn.transform.Find("Describe").gameObject.SetActive(true);

            //改写btn的背景皮肤
            SpriteAsset WeaponBtnSP = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
            Sprite sprite = GameObject.Instantiate(WeaponBtnSP.m_Assets.Where(x => x.m_SpriteName.Equals("NoClick _Bg_Icon_Skin")).FirstOrDefault().SpriteOb);
            ColorBtn.transform.Find("Icon").GetComponent<Image>().sprite = sprite;

            //配置武器数据
            int Count = Config.I.GameTables.TbWeapon.DataList.Count;
            PlayerArchive Play = Archive.I.GetArchive<PlayerArchive>();
            // As with skins, weapon items are built only when the list is empty and are otherwise
            // reused.
            if (m_WeaponEx == null || m_WeaponEx.ItemDatas.Count == 0)
            {
                for (int i = 0; i < Count; i++)
                {
                    //获取配置表的数据
                    var ConfigWeapon = Config.I.GameTables.TbWeapon.DataList[i];

                    //武器的Item
                    GameObject WeaponObj = Object.Instantiate(WeaponInsItem, ContentRoot.transform);
                    // Each item is named Weapon plus its row index, for example Weapon0. The
                    // selection step below finds the equipped item under ContentRoot by this name.
                    WeaponObj.transform.name = "Weapon" + i.ToString();

                    WeaponUIItemData WD = new WeaponUIItemData();
                    WD.UIItemId = WeaponObj.GetInstanceID();
                    WD.EnityGb = WeaponObj;
                    WD.IsPlayerUnLock = false;
                    WD.IsPlayerEquipp = false;
                    // Copies the row's attack power, range, id, cost and prefab name. These later
                    // fill the stat texts and decide between the buy and video buttons.
                    WD.WeaponAttack = Config.I.GameTables.TbWeapon.DataList[i].Attackpower;
                    WD.WeaponAttackRange = Config.I.GameTables.TbWeapon.DataList[i].Attackrange;
                    WD.ConfigWeaponId = Config.I.GameTables.TbWeapon.DataList[i].Id;
                    WD.NeedGoldCount = Config.I.GameTables.TbWeapon.DataList[i].Cost;
                    WD.WeaponName = Config.I.GameTables.TbWeapon.DataList[i].Prefabname;

                    // Starts false; only the equipped weapon is flagged as clicked below.
                    WD.IsPlayerOnClick = false;
                    //判断玩家已解锁还是未解锁
                    bool IsUnLock = false;

                    //武器的生成镜像
                    GameObject WeaponPrefab = Object.Instantiate(BDFramework.Assett.I.GetAsset<PrefabAsset>("PrefabAsset").m_Assets
                        .Where(x => x.m_PrefabItemName.Equals(WD.WeaponName))
                        .FirstOrDefault().PrefabItemOb, WD.EnityGb.transform.Find("Model"));
                    // Weapon thumbnails use a fixed scale of 100 rather than a config scale,
                    // followed by the row's Rotation.
                    WeaponPrefab.transform.localScale = new Vector3(100, 100, 100);
                    Vector3 vector3 = Config.I.GameTables.TbWeapon.DataList[i].Rotation;
                    WeaponPrefab.transform.Rotate(vector3);
                    WD.Model = WeaponPrefab;

                    // A weapon counts as owned when the archive's Weapons list has its id. The
                    // equipped weapon (PCS.WeaponID) is also flagged as clicked, so the next click
                    // leaves its Equipp background alone.
                    if (Play.m_PlayerData.Weapons.Count > 0)
                    {
                        for (int j = 0; j < Play.m_PlayerData.Weapons.Count; j++)
                        {
                            WeaponData weaponData = Play.m_PlayerData.Weapons[j];
                            //玩家拥有数据，添加解锁状态
                            if (WD.ConfigWeaponId == weaponData.WeaponId)
                            {
                                if (weaponData.WeaponId == Play.m_PlayerData.PCS.WeaponID)
                                {
                                    WD.IsPlayerEquipp = true;
                                    WD.IsPlayerOnClick = true;
                                }
                                IsUnLock = true;
                                break;
                            }
                        }
                    }

                    // Owned weapons hide their bg overlay, which carries the price.
                    if (IsUnLock)
                    {
                        WD.IsPlayerUnLock = true;
                        WD.EnityGb.transform.Find("bg").gameObject.SetActive(false);
                    }
                    else
                    {
                        WD.IsPlayerUnLock = false;
                    }

                    if (IsUnLock)
                    {
                        WeaponObj.SetActive(false);
                    }
                    else
                    {
                        // Locked weapons show their gold cost on the bg overlay's Text child.
                        WeaponObj.transform.Find("bg").Find("Text").gameObject.GetComponent<Text>().text = WD.NeedGoldCount.ToString();
                    }
                    // WD is declared per iteration, so each listener receives its own item.
                    WeaponObj.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnClickWeaponItemBtn(WD);
                    });

                    WeaponObj.gameObject.SetActive(true);

                    //保存数据
                    m_WeaponEx.ItemDatas.Add(WD);
                }
            }
            
            // Selects the first equipped weapon as if it had been clicked, then applies the Equipp
            // background, the Choose marker and the 1.1 scale. The loop indexes by config count
            // and assumes one list entry per TbWeapon row.
            for (int i = 0; i < Count; i++)
            {
                if (m_WeaponEx.ItemDatas[i].IsPlayerEquipp)
                {
                    string s = m_WeaponEx.ItemDatas[i].EnityGb.transform.name;
                    // The item is found again under ContentRoot by its Weapon-index name, and its
                    // onClick is invoked, which runs OnClickWeaponItemBtn.
                    GameObject Go = ContentRoot.transform.Find(s).gameObject;
                    Go.GetComponent<Button>().onClick.Invoke();
                    Sprite sprite1 = GameObject.Instantiate(WeaponBtnSP.m_Assets.Where(x => x.m_SpriteName.Equals("Equipp")).FirstOrDefault().SpriteOb);
                    m_WeaponEx.ItemDatas[i].EnityGb.GetComponent<UnityEngine.UI.Image>().sprite = sprite1;
                    m_WeaponEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(true);
                    m_WeaponEx.ItemDatas[i].EnityGb.transform.DOScale(new Vector3(1.1f, 1.1f, 1.0f), 0.1f);
                    // Without an equipped weapon nothing is selected, and all action buttons stay
                    // hidden.
                    return;
                }
            }
        }

        /// <summary>
        /// 销毁武器的内存数据
        /// </summary>
        public void DisposeWeaponUI()
        {
            // Same teardown as DisposeSkinUI, applied to the weapon list.
            if (m_WeaponEx.ItemDatas != null)
            {
                int len = m_WeaponEx.ItemDatas.Count;
                for (int i = 0; i < len; i++)
                {
                    if (m_WeaponEx.ItemDatas[i] != null)
                    {
                        GameObject.Destroy(m_WeaponEx.ItemDatas[i].EnityGb);
                    }
                }
                //清空列表
                m_WeaponEx.ItemDatas.Clear();
            }
        }

        /// <summary>
        /// 单体点击事件
        /// </summary>
        public void OnClickWeaponItemBtn(WeaponUIItemData data)
        {
            // Handles a weapon item click. It updates the selection backgrounds and scales, the
            // spinning preview, the attack stats and the action button, then stores the weapon as
            // the current target.
            PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();

            //重设sprite
            //选中
            SpriteAsset chooseAsset = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
            SpriteItem choosespriteItem = chooseAsset.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_Click")).FirstOrDefault();
            var no_choosespriteItem = chooseAsset.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_NoClick")).FirstOrDefault();
            Sprite sprite = GameObject.Instantiate(choosespriteItem.SpriteOb);
            Sprite sprite1 = GameObject.Instantiate(no_choosespriteItem.SpriteOb);

            if (data != null)
            {
                //重置其他数据
                for (int j = 0; j < m_WeaponEx.ItemDatas.Count; j++)
                {
                    //已装备
                    if (m_WeaponEx.ItemDatas[j].IsPlayerOnClick)
                    {
                        // Only the first item flagged as clicked is reset. If it is the equipped
                        // weapon, its background stays Equipp; otherwise it returns to the
                        // unselected sprite.
                        m_WeaponEx.ItemDatas[j].IsPlayerOnClick = false;
                        //判断当前点击武器是否装备
                        if (m_WeaponEx.ItemDatas[j].ConfigWeaponId == Player.m_PlayerData.PCS.WeaponID)
                        {
                            break;
                        }
                        m_WeaponEx.ItemDatas[j].EnityGb.GetComponent<Image>().sprite = sprite1;
                        //判断点击
                        break;
                    }
                }
                // The clicked weapon becomes the flagged one. Unless it is the equipped weapon, it
                // also gets the selected background.
                data.IsPlayerOnClick = true;
                //选择改变状态，替换背景图
                if (data.ConfigWeaponId != Player.m_PlayerData.PCS.WeaponID)
                {
                    data.EnityGb.GetComponent<Image>().sprite = sprite;
                }

                //修改UI ↑

                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    // All items tween back to scale 1, then the clicked one tweens to 1.1, each
                    // over 0.1 s.
                    m_WeaponEx.ItemDatas[i].EnityGb.transform.DOScale(new Vector3(1.0f, 1.0f, 1.0f), 0.1f);
                }

                data.EnityGb.transform.DOScale(new Vector3(1.1f, 1.1f, 1.0f), 0.1f);
                Debug.Log("用户选中了武器：" + data.ConfigWeaponId);

                //销毁之前的模型
                for (int j = 0; j < MobelPos.transform.childCount; j++)
                {
                    // Destroy is deferred to the end of the frame, so indexing up to childCount
                    // here clears every preview child.
                    Destroy(MobelPos.transform.GetChild(j).gameObject);
                }

                //生成新的武器模型
                GameObject WeaponPrefab = Object.Instantiate(BDFramework.Assett.I.GetAsset<PrefabAsset>("PrefabAsset").m_Assets
                    .Where(x => x.m_PrefabItemName.Equals(data.WeaponName))
                    .FirstOrDefault().PrefabItemOb, MobelPos.transform);
                WeaponPrefab.transform.localScale = new Vector3(300, 300, 300);

                // Spins the preview without end: one full turn about y every 5 s at constant
                // speed. FastBeyond360 lets the tween go past 360 degrees instead of taking the
                // shortest path, and SetLoops(-1) repeats it forever.
                WeaponPrefab.transform.DORotate(new Vector3(0, 360.0f, 0), 5.0f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear);


                //修改武器攻击力和范围
                AttackValue.text = data.WeaponAttack.ToString();
                // The range is shown with an m suffix, so 2.5 becomes 2.5m.
                AttackRangeValue.text = data.WeaponAttackRange.ToString() + "m";
                //修改按钮状态，并切换按钮显示模式
                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    //配置透传可知是否解锁
                    if (m_WeaponEx.ItemDatas[i].ConfigWeaponId == data.ConfigWeaponId)
                    {
                        //存档的玩家数据
                        if (m_WeaponEx.ItemDatas[i].IsPlayerUnLock)
                        {
                            //未装备
                            if (!m_WeaponEx.ItemDatas[i].IsPlayerEquipp)
                            {
                                LuckyDrawButton_Video.SetActive(false);
                                LuckyDrawButton_Gold.SetActive(false);
                                EquipButton.SetActive(true);
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(false);
                                EquipButton.transform.Find("Gray").gameObject.SetActive(false);
                                EquipButton.transform.Find("Text").GetComponent<Text>().text = "装  备";
                            }
                            else
                            {
                                LuckyDrawButton_Video.SetActive(false);
                                LuckyDrawButton_Gold.SetActive(false);
                                EquipButton.SetActive(true);
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(false);
                                EquipButton.transform.Find("Gray").gameObject.SetActive(true);
                                EquipButton.transform.Find("Text").GetComponent<Text>().text = "已装备";
                            }
                        }
                        else
                        {
                            //未解锁需要改变状态 改变ui
                            LuckyDrawButton_Video.SetActive(false);
                            LuckyDrawButton_Gold.SetActive(false);
                            EquipButton.SetActive(false);

                            //刷新武器购买或者看视频按钮
                            //判断当前金币购买
                            if (Player.m_PlayerData.PlayGoldNum < data.NeedGoldCount)
                            {
                                // A locked weapon the player cannot afford offers the video
                                // button. One they can afford offers the buy button labelled with
                                // the cost; for example, a cost of 800 with 1000 gold shows 800.
                                BuyButton.SetActive(false);
                                VideoButton.SetActive(true);
                            }
                            else
                            {
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(true);
                                BuyButton.transform.Find("Text").GetComponent<Text>().text = data.NeedGoldCount.ToString();
                            }
                        }
                        break;
                    }
                }
            }

            //保存数据
            CurVideoData.ConfigId = data.ConfigWeaponId;
            // Records the weapon as the target for the equip, buy and video handlers.
            CurVideoData.m_Type = ButtonDataType.WEAPON;

            CurCommonData.ConfigId = data.ConfigWeaponId;
            CurCommonData.m_Type = ButtonDataType.WEAPON;
        }
        #endregion


        #region 按钮事件
        /// <summary>
        /// 点击装备按钮
        /// </summary>
        public void OnClickEquipBtn()
        {
            // Equips the target in CurCommonData. It relies on the equip button being visible only
            // for owned items, which is how the click and buy handlers activate it.
            if (CurCommonData == null)
                return;
            //武器皮肤公用
            if (CurCommonData.m_Type == ButtonDataType.SKIN)
            {
                //存档的玩家数据
                PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();
                // Pressing equip on the skin that is already equipped does nothing. The weapon
                // branch has no such early return and runs the same steps again.
                if (Player.m_PlayerData.PCS.SkinID == CurCommonData.ConfigId)
                    return;
                //显示已装备,重置其他数据
                for (int i = 0; i < m_SkinEx.ItemDatas.Count; i++)
                {
                    // Every item flagged as equipped loses the flag, the Choose marker and the
                    // Equipp background before the new item is marked.
                    if (m_SkinEx.ItemDatas[i].IsPlayerEquipp)
                    {
                        m_SkinEx.ItemDatas[i].IsPlayerEquipp = false;
                        m_SkinEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(false);

                        SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        SpriteItem NoChooseItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_NoClick")).FirstOrDefault();
                        Sprite sprite = GameObject.Instantiate(NoChooseItem.SpriteOb);
                        m_SkinEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                    }

                }
                for (int i = 0; i < m_SkinEx.ItemDatas.Count; i++)
                {
                    if (m_SkinEx.ItemDatas[i].ConfigSkinId == CurCommonData.ConfigId)
                    {
                        // Writes the new equipped skin id into the archive data and switches the
                        // equip button to its gray equipped state.
                        Player.m_PlayerData.PCS.SkinID = CurCommonData.ConfigId;
                        m_SkinEx.ItemDatas[i].IsPlayerEquipp = true;

                        LuckyDrawButton_Video.SetActive(false);
                        LuckyDrawButton_Gold.SetActive(false);
                        EquipButton.SetActive(true);
                        VideoButton.SetActive(false);
                        BuyButton.SetActive(false);

                        EquipButton.transform.Find("Gray").gameObject.SetActive(true);
                        EquipButton.transform.Find("Text").GetComponent<Text>().text = "已装备";

                        SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        SpriteItem EquippItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Equipp")).FirstOrDefault();
                        Sprite sprite = GameObject.Instantiate(EquippItem.SpriteOb);
                        m_SkinEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                        m_SkinEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(true);
                        break;
                    }
                }
            }
            else
            {
                // Weapon branch: the same steps against m_WeaponEx and PCS.WeaponID.
                PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();
                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    if (m_WeaponEx.ItemDatas[i].IsPlayerEquipp)
                    {
                        m_WeaponEx.ItemDatas[i].IsPlayerEquipp = false;
                        m_WeaponEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(false);

                        SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        SpriteItem NoChooseItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_NoClick")).FirstOrDefault();
                        Sprite sprite = GameObject.Instantiate(NoChooseItem.SpriteOb);
                        m_WeaponEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                    }
                }
                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    if (m_WeaponEx.ItemDatas[i].ConfigWeaponId == CurCommonData.ConfigId)
                    {
                        Player.m_PlayerData.PCS.WeaponID = CurCommonData.ConfigId;
                        m_WeaponEx.ItemDatas[i].IsPlayerEquipp = true;

                        LuckyDrawButton_Video.SetActive(false);
                        LuckyDrawButton_Gold.SetActive(false);
                        EquipButton.SetActive(true);
                        VideoButton.SetActive(false);
                        BuyButton.SetActive(false);

                        EquipButton.transform.Find("Gray").gameObject.SetActive(true);
                        EquipButton.transform.Find("Text").GetComponent<Text>().text = "已装备";

                        SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        SpriteItem EquippItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Equipp")).FirstOrDefault();
                        Sprite sprite = GameObject.Instantiate(EquippItem.SpriteOb);
                        m_WeaponEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                        m_WeaponEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 点击视频按钮
        /// </summary>
        public void OnClickVideoBtn()
        {
            // Each press credits 500 gold to the archive and refreshes the gold label. The null
            // check reads CurCommonData while the branch follows CurVideoData; item clicks set
            // both together.
            if (CurCommonData == null)
                return;

            //皮肤
            if (CurVideoData.m_Type == ButtonDataType.SKIN)
            {
                //存档的玩家数据
                PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();
                Player.m_PlayerData.PlayGoldNum += 500;
                mGold.text = Player.m_PlayerData.PlayGoldNum.ToString();
                // For skins, the video button hides once gold reaches 500. For example, 0 gold
                // becomes 500 after one press and the button disappears.
                if (Player.m_PlayerData.PlayGoldNum >= 500)
                {
                    VideoButton.SetActive(false);
                }
                else
                {
                    VideoButton.SetActive(true);
                }
            }
            else
            {
                PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();
                Player.m_PlayerData.PlayGoldNum += 500;
                mGold.text = Player.m_PlayerData.PlayGoldNum.ToString();
                // For weapons, the button stays visible until gold covers the target's cost. With
                // 300 gold and a cost of 1000, one press gives 800 and the button remains; a
                // second press gives 1300 and hides it.
                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    if (m_WeaponEx.ItemDatas[i].ConfigWeaponId == CurVideoData.ConfigId)
                    {
                        if (Player.m_PlayerData.PlayGoldNum >= m_WeaponEx.ItemDatas[i].NeedGoldCount)
                        {
                            VideoButton.SetActive(false);
                        }
                        else
                        {
                            VideoButton.SetActive(true);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 购买按钮
        /// </summary>
        public void OnClickBuyBtn()
        {
            // Buys the current target: a skin is composed from shards, a weapon is bought with
            // gold, and either one is then equipped.
            if (CurCommonData == null)
                return;

            //皮肤
            if (CurCommonData.m_Type == ButtonDataType.SKIN)
            {
                PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();
                // SkinData record appended to the archive's Skins list once the shards are spent.
                SkinData Data = new SkinData();

                GameObject skinobj = null;
                //显示已装备,重置其他数据
                for (int i = 0; i < m_SkinEx.ItemDatas.Count; i++)
                {
                    // Clears the previous skin's equipped flag, Choose marker and Equipp
                    // background first.
                    if (m_SkinEx.ItemDatas[i].IsPlayerEquipp)
                    {
                        m_SkinEx.ItemDatas[i].IsPlayerEquipp = false;
                        m_SkinEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(false);

                        SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        SpriteItem NoChooseItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_NoClick")).FirstOrDefault();
                        Sprite sprite = GameObject.Instantiate(NoChooseItem.SpriteOb);
                        m_SkinEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                    }
                }
                Debug.Log("我进入购买");
                for (int i = 0; i < m_SkinEx.ItemDatas.Count; i++)
                {
                    if (m_SkinEx.ItemDatas[i].ConfigSkinId == CurCommonData.ConfigId)
                    {

                        skinobj = m_SkinEx.ItemDatas[i].EnityGb;
                        Debug.Log("我进入得到goods");
                        // Spending happens only if the player has a Goods entry with this skin's
                        // shard id. The count drops by the required amount; for example, 12 held
                        // with 10 needed leaves 2.
                        for (int j = 0; j < Player.m_PlayerData.Goods.Count; j++)
                        {
                            if (Player.m_PlayerData.Goods[j].GoodsId == m_SkinEx.ItemDatas[i].ConfigSkinDericeId)
                            {
                                Debug.Log("我进入扣除碎片");
                                Player.m_PlayerData.Goods[j].Count -= m_SkinEx.ItemDatas[i].NeedSkinDericeCount;

                                // The composed skin becomes equipped and owned: PCS.SkinID is set,
                                // the item's bg overlay is hidden, both flags are set, and a
                                // SkinData with its id is appended to the archive.
                                Player.m_PlayerData.PCS.SkinID = CurCommonData.ConfigId;

                                skinobj.transform.Find("bg").gameObject.SetActive(false);
                                m_SkinEx.ItemDatas[i].IsPlayerUnLock = true;
                                m_SkinEx.ItemDatas[i].IsPlayerEquipp = true;

                                LuckyDrawButton_Video.SetActive(false);
                                LuckyDrawButton_Gold.SetActive(false);
                                EquipButton.SetActive(true);
                                VideoButton.SetActive(false);
                                BuyButton.SetActive(false);
                                Debug.Log("我显示已装备");
                                EquipButton.transform.Find("Gray").gameObject.SetActive(true);
                                EquipButton.transform.Find("Text").GetComponent<Text>().text = "已装备";

                                Data.SkinId = m_SkinEx.ItemDatas[i].ConfigSkinId;
                                Player.m_PlayerData.Skins.Add(Data);

                                SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                                m_SkinEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(true);
                                SpriteItem EquippItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Equipp")).FirstOrDefault();
                                Sprite sprite = GameObject.Instantiate(EquippItem.SpriteOb);
                                m_SkinEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                                break;
                            }
                        }
                    }
                }
            }
            else //武器
            {
                // The weapon purchase mirrors the skin path but pays with gold.
                PlayerArchive Player = Archive.I.GetArchive<PlayerArchive>();
                WeaponData Data = new WeaponData();


                GameObject weaponobj = null;
                Debug.Log(1);
                //显示已装备,重置其他数据
                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    Debug.Log(2);
                    if (m_WeaponEx.ItemDatas[i].IsPlayerEquipp)
                    {
                        m_WeaponEx.ItemDatas[i].IsPlayerEquipp = false;
                        m_WeaponEx.ItemDatas[i].EnityGb.transform.Find("Choose").gameObject.SetActive(false);

                        SpriteAsset ChooseSprite = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        SpriteItem NoChooseItem = ChooseSprite.m_Assets.Where(x => x.m_SpriteName.Equals("Box_Vertical_NoClick")).FirstOrDefault();
                        Sprite sprite = GameObject.Instantiate(NoChooseItem.SpriteOb);
                        m_WeaponEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite;
                    }
                }
                for (int i = 0; i < m_WeaponEx.ItemDatas.Count; i++)
                {
                    Debug.Log(3);
                    // weaponobj ends up holding the matching item's GameObject when the loop stops
                    // at that item.
                    weaponobj = m_WeaponEx.ItemDatas[i].EnityGb;
                    Debug.Log(3.1);
                    if (m_WeaponEx.ItemDatas[i].ConfigWeaponId == CurCommonData.ConfigId)
                    {
                        Debug.Log(4);
                        // If gold is short, nothing is bought. With 1000 gold and a cost of 800,
                        // the player keeps 200 and the label is updated.
                        if (Player.m_PlayerData.PlayGoldNum < m_WeaponEx.ItemDatas[i].NeedGoldCount)
                        {
                            break;
                        }
                        Debug.Log(5);
                        Player.m_PlayerData.PlayGoldNum -= m_WeaponEx.ItemDatas[i].NeedGoldCount;
                        mGold.text = Player.m_PlayerData.PlayGoldNum.ToString();
                        Player.m_PlayerData.PCS.WeaponID = CurCommonData.ConfigId;

                        weaponobj.transform.Find("bg").gameObject.SetActive(false);
                        m_WeaponEx.ItemDatas[i].IsPlayerUnLock = true;
                        m_WeaponEx.ItemDatas[i].IsPlayerEquipp = true;

                        LuckyDrawButton_Video.SetActive(false);
                        LuckyDrawButton_Gold.SetActive(false);
                        EquipButton.SetActive(true);
                        VideoButton.SetActive(false);
                        BuyButton.SetActive(false);

                        EquipButton.transform.Find("Gray").gameObject.SetActive(true);
                        EquipButton.transform.Find("Text").GetComponent<Text>().text = "已装备";

                        // Appends a WeaponData with this id, so later rebuilds treat the weapon as
                        // owned.
                        Data.WeaponId = m_WeaponEx.ItemDatas[i].ConfigWeaponId;
                        Player.m_PlayerData.Weapons.Add(Data);

                        SpriteAsset smAsset = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");
                        weaponobj.transform.Find("Choose").gameObject.SetActive(true);
                        SpriteItem item = smAsset.m_Assets.Where(x => x.m_SpriteName.Equals("Equipp")).FirstOrDefault();
                        Sprite sprite1 = GameObject.Instantiate(item.SpriteOb);
                        m_WeaponEx.ItemDatas[i].EnityGb.GetComponent<Image>().sprite = sprite1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 随机抽取皮肤点击
        /// </summary>
        public void OnClickLuckyDrawBtn_Video()
        {
            // Sets the shared ClickUI state, opens the LuckyDraw_3 panel and closes the shop.
            GameState.m_ClickUI = ClickUI.CLICK;
            UI.I.ShowUI(UIName.LuckyDraw_3);
            UI.I.CloseUI(UIName.ShopUI);
        }

        /// <summary>
        /// Pays for a draw with gold, then opens the same lucky-draw panel.
        /// </summary>
        public void OnClickLuckyDrawBtn_Gold()
        {
            PlayerArchive player = Archive.I.GetArchive<PlayerArchive>();
            // Deducts the parsed Price of every TbDailyPurchase row whose Count equals
            // PlayerLuckCount. For example, a counter of 2 and a row with Count 2 and Price 200
            // costs 200 gold.
            for (int j = 0; j < Config.I.GameTables.TbDailyPurchase.DataList.Count; j++)
            {
                if (player.m_PlayerData.PlayerLuckCount == Config.I.GameTables.TbDailyPurchase.DataList[j].Count)
                {
                    player.m_PlayerData.PlayGoldNum -= int.Parse(Config.I.GameTables.TbDailyPurchase.DataList[j].Price);
                    mGold.text = player.m_PlayerData.PlayGoldNum.ToString();
                }
            }

            //弹出抽取幸运抽奖
            GameState.m_ClickUI = ClickUI.CLICK;
            // Same navigation as the video draw: open LuckyDraw_3, then close the shop.
            UI.I.ShowUI(UIName.LuckyDraw_3);
            UI.I.CloseUI(UIName.ShopUI);
        }

        #endregion


        /// <summary>
        /// 点击关闭
        /// </summary>
        public void OnClickClose()
        {
           // Sets the shared ClickUI state, closes the shop and returns to GameUIPanel.
           GameState.m_ClickUI = ClickUI.CLICK;
            BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.ShopUI);
            BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.GameUIPanel);
        }

        /// <summary>
        /// This handler and the ones below have empty bodies, so calling them has no effect.
        /// </summary>
        public void OnClickPeople()
        {
        }
        public void OnClickMonster()
        {
        }

        public void OnClickHero()
        {
        }

        public void OnClickScroItem()
        {
        }

    }
}
