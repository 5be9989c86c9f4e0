/*
 * Runs a nine-chest pick screen. On every enable after the first, RefreshUI spawns nine chest
 * copies, wraps each in an ItemData wired to extract, and resets the pick counter to three. Each
 * pick disables that chest and rolls one number in Lucky against TbChest; Set 2 rows credit gold
 * or goods to the PlayerArchive, and Show opens the chest with its reward visual. After three
 * picks all chests lock, and VideoCount can grant further rounds of three on the unopened chests.
 * Update drives an idle hint that waves hand icons after five seconds without a pick, a delayed
 * close button and a half-second lockout on the video button, and DisposeUI destroys the chests on
 * disable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using BDFramework;
using BDFramework.Asset;
using BDFramework.Core;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using FightGame;

public class LuckyDraw_9 : MonoBehaviour
{
    /// <summary>
    /// Per-chest state: the spawned chest, the reward id drawn for it, whether it has been opened,
    /// and its instance id used to find it in the list.
    /// </summary>
    public class ItemData
    {
        public GameObject EnityGb;

        public int ItemShow;
	
        public bool IsClick;
	
        public int ID;
    }

    /// <summary>
    /// Holds the chests spawned by the current opening; DisposeUI replaces it after destroying
    /// them.
    /// </summary>
    public class ItemEx
    {
        public List<ItemData> m_ItemList = new List<ItemData>();
    }

    // 玩家金币数量
    public Text m_Gold;

    public GameObject Items;

    public GameObject CloseBtn;

    public GameObject VideoBtn;

    /// <summary>
    /// Chest template cloned nine times under Items; it needs a Button and children Normal, Hand
    /// and OpenBox, with Model, Text and PiecesIcon under OpenBox.
    /// </summary>
    public GameObject Item;

    public GameObject GoldIcon;

    //游戏中的状态？吧
    public ItemEx m_ItemEx;

    public ItemData m_itemData;

    public Text Count_Player;

    /// <summary>
    /// Picks made in the current round, from 0 to 3; the label shows 3 minus this.
    /// </summary>
    public int Count ;

    /// <summary>
    /// Number of extra rounds granted by VideoCount since the last RefreshUI; at 2 extract makes no
    /// further video offer.
    /// </summary>
    public int VideoTemp;

    /// <summary>
    /// Set once the idle wave has been started, so Update starts it only once per idle period;
    /// extract clears it.
    /// </summary>
    public bool IsTrue;

    //初始化
    private bool IsFirstShowBol;

    /// <summary>
    /// Turns on the close-button timer; extract sets it when a round of three ends with a video
    /// offer.
    /// </summary>
    public bool StartTime ;

    /// <summary>
    /// One-frame signal from extract that Update consumes to stop the hand waving.
    /// </summary>
    public bool IsPlayerClick;

    private float time = 0;

    /// <summary>
    /// Seconds since the last pick or the opening; drives the idle wave.
    /// </summary>
    private float NoClicktime = 0;

    //延迟时间
    private float ClickTime = 0;
	
    //是否点击
    private bool IsClick = false;

    /// <summary>
    /// InitUi runs once, before the first OnEnable, so the video listener is added only once and
    /// m_ItemEx exists before any RefreshUI.
    /// </summary>
    private void Awake()
    {
        InitUi();
    }

    void OnEnable()
    {
        // The first enable follows Awake and only clears the flag; chests are spawned by RefreshUI
        // on later enables.
        if (IsFirstShowBol)
        {
            IsFirstShowBol=!IsFirstShowBol;
        }
        else
        {
            if (!IsFirstShowBol)
            {
                RefreshUI();
            }
        }
    }

    void OnDisable()
    {
        // Destroys the spawned chests so each RefreshUI starts from an empty list and adds nine
        // fresh copies.
        DisposeUI();
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with no pick, NoClicktime passes 5 s and WaveStart runs once; a pick resets the
        // timer and IsTrue, so waving can start again 5 s after that pick.
        NoClicktime += Time.deltaTime;
        if (!IsTrue && NoClicktime > 5)
        {
            StartCoroutine(WaveStart());
            IsTrue = true;
        }

        // A pick hides every hand, puts it upright and stops all coroutines on this component,
        // which also ends the recursive wave chains.
        if (IsPlayerClick)
        {
            for (int i = 0; i < m_ItemEx.m_ItemList.Count; i++)
            {
                m_ItemEx.m_ItemList[i].EnityGb.transform.Find("Hand").gameObject.SetActive(false);
                m_ItemEx.m_ItemList[i].EnityGb.transform.Find("Hand").localRotation = Quaternion.identity;
                StopAllCoroutines();
            }
            IsPlayerClick = false;
        }
        

        if (StartTime)
        {
            // time counts only while StartTime is set, and RefreshUI resets both, so the close
            // button appears 5 s after a round's video offer.
            time += Time.deltaTime;
            if (time >= 5f)
            {
                CloseBtn.SetActive(true);
            }
        }
        
        // Video-button lockout, following the half-second pattern that OnClick sets up.
        if (IsClick)
        {
            ClickTime += Time.deltaTime;
            if (ClickTime > 0.5f)
            {
                ClickTime = 0;
                VideoBtn.GetComponent<Button>().enabled = true;
                IsClick = false;
            }
        }
    }

    /// <summary>
    /// 点击
    /// </summary>
    public void OnClick()
    {
        // Disabling the Button component rather than the GameObject keeps the button visible while
        // it ignores taps, until Update turns it back on.
        IsClick = true;
        VideoBtn.GetComponent<Button>().enabled = false;
    }
    
     /// <summary>
     /// Starts one wave loop on the Hand of each unopened chest; opened chests get no hint.
     /// </summary>
     private IEnumerator WaveStart()
    {
        for (int i = 0; i < m_ItemEx.m_ItemList.Count; i++)
        {
            if (!m_ItemEx.m_ItemList[i].IsClick)
            {
                StartCoroutine(WaveFirst(m_ItemEx.m_ItemList[i].EnityGb.transform.Find("Hand").gameObject));
            }
        }

        yield return null;
    }

    /// <summary>
    /// WaveFirst and WaveSecond start each other after one second each, tilting the hand +45 and
    /// then -45 degrees around z, so a loop runs until StopAllCoroutines ends it.
    /// </summary>
    private IEnumerator WaveFirst(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        obj.SetActive(true);

        obj.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 45), Space.Self);
        StartCoroutine(WaveSecond(obj));
    }

    private IEnumerator WaveSecond(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        obj.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -45), Space.Self);
        StartCoroutine(WaveFirst(obj));
    }
    
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitUi()
    {
        // m_ItemEx must exist before Update, RefreshUI or DisposeUI touch its list.
        m_ItemEx = new ItemEx();
        m_ItemEx.m_ItemList=new List<ItemData>();
        IsFirstShowBol = true;
        // 音乐
        //现获取archive存档
        var playerArchive = Archive.I.GetArchive<PlayerArchive>();
        Sound.I.MuteGameSound(playerArchive.m_PlayerData.PlayerSetSound);

        // Here the video button's listener only triggers the lockout.
        VideoBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClick();
        });
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefreshUI()
    {
        // All round state is reset on every opening: timers, flags, picks and the extra-round
        // count.
        StartTime = false;
        IsTrue = false;
        time = 0;
        NoClicktime = 0;
        IsPlayerClick = false;
        // 音乐
        //现获取archive存档
        var playerArchive = Archive.I.GetArchive<PlayerArchive>();
        Sound.I.MuteGameSound(playerArchive.m_PlayerData.PlayerSetSound);
        // The player's key count is set to zero each time this screen opens.
        playerArchive.m_PlayerData.PlayerKeys = 0;
        CloseBtn.SetActive(false);
        VideoBtn.SetActive(false);
        Count = 0;
        time = 0;
        VideoTemp = 0;
	
        m_Gold.text = playerArchive.m_PlayerData.PlayGoldNum.ToString();
	
        Debug.Log(0);
        for (int i = 0; i < 9; i++)
        {
            GameObject itemGb = Instantiate(Item, Items.transform);
            ItemData itemData = new ItemData();
            itemData.EnityGb = itemGb;
            itemGb.transform.Find("Normal").gameObject.SetActive(true);
            itemGb.transform.Find("OpenBox").gameObject.SetActive(false);
            itemData.IsClick = false;
            // GetInstanceID gives each spawned chest a distinct id for the lookup in extract.
            itemData.ID = itemGb.GetInstanceID();
            // itemData is declared inside the loop body, so each lambda captures its own chest's
            // data rather than the last chest's.
            itemGb.GetComponent<Button>().onClick.AddListener(() =>
            {
                extract(itemData);
            });
            
            itemGb.SetActive(true);
            m_ItemEx.m_ItemList.Add(itemData);
        }

        // Count was just reset to 0, so the label shows 3.
        var leftCount = 3-Count;
        Count_Player.text = leftCount.ToString();
    }



    /// <summary>
    /// 总抽取UI的方法
    /// </summary>
    public void extract(ItemData itemData)
    {
        // Disabling this chest's Button stops it being picked twice; the idle timer and IsTrue are
        // reset so the hint can start again later.
        itemData.EnityGb.GetComponent<Button>().enabled = false;
        IsTrue = false;
        // Update sees this flag on the next frame, hides every hand and stops the wave coroutines.
        IsPlayerClick = true;
        NoClicktime = 0;
        for (int i = 0; i < m_ItemEx.m_ItemList.Count; i++)
        {
            // The chest is found by instance id and marked opened, which keeps WaveStart and
            // VideoCount away from it.
            if (itemData.ID == m_ItemEx.m_ItemList[i].ID)
            {
                m_ItemEx.m_ItemList[i].IsClick = true;
                m_ItemEx.m_ItemList[i].EnityGb.transform.Find("Hand").GetComponent<RectTransform>().Rotate(new Vector3(0, 0, 0), Space.Self);
            }
        }

        // Example: the third pick makes Count 3 and the label 0, and ends the round.
        Count++;

        var leftCount = 3-Count;
        Count_Player.text = leftCount.ToString();
        Lucky(itemData);
        Show(itemData);
        if (Count >= 3)
        {
            // Once two extra rounds have been granted, VideoTemp is 2 and no video button is
            // offered; otherwise the button appears and the close-button timer starts.
            if (VideoTemp == 2)
            {
                VideoBtn.SetActive(false);
                CloseBtn.SetActive(false);
            }
            else
            {
                VideoBtn.SetActive(true);
                StartTime = true;
            }
        }
		
        // Once three picks are made all chests stop responding until VideoCount re-enables the unopened ones.
        if (Count >= 3)
        {
            //3次停止所有点击
            for (int i = 0; i < m_ItemEx.m_ItemList.Count; i++)
            {
                m_ItemEx.m_ItemList[i].EnityGb.GetComponent<Button>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Makes one roll of 1 to 10000 inclusive, since Random.Range excludes the int upper bound.
    /// </summary>
    public void Lucky(ItemData itemData)
    {
        var playerArchive = Archive.I.GetArchive<PlayerArchive>();
        Tables tables = Config.I.GameTables;

        //随机出数
        int num = Random.Range(1, 10001);

        Debug.Log(num);

        bool isGoods;

        // isGoods is true only if the inventory starts empty, letting the first goods reward be
        // appended without a search.
        if (playerArchive.m_PlayerData.Goods.Count == 0)
        {
            isGoods = true;
        }
        else
        {
            isGoods = false;
        }
        
        for (int i = 0; i < tables.TbChest.DataList.Count; i++)
        {
            // Both range ends are inclusive; a row matching the roll grants its reward only when
            // its Set is 2.
            if (num >= tables.TbChest.DataList[i].ChanceMin && num <= tables.TbChest.DataList[i].ChanceMax )
            {
                if (tables.TbChest.DataList[i].Set == 2)
                {
                    int itemid = int.Parse(tables.TbChest.DataList[i].Item);
                    // Ids below 100 add Num to gold; larger ids merge into the goods entry with
                    // the same GoodsId, or add a new entry if there is none.
                    if (itemid < 100)
                    {
                        playerArchive.m_PlayerData.PlayGoldNum += tables.TbChest.DataList[i].Num;
                        m_Gold.text = playerArchive.m_PlayerData.PlayGoldNum.ToString();
                    }
                    else
                    {
                        if (isGoods)
                        {
                            GoodsData duixiang = new GoodsData();
                            duixiang.GoodsId = itemid;
                            duixiang.Count = tables.TbChest.DataList[i].Num;
                            playerArchive.m_PlayerData.Goods.Add(duixiang);
                            isGoods = false;
                        }
                        else
                        {
                            bool isFound = false;
                            for (int f = 0; f < playerArchive.m_PlayerData.Goods.Count; f++)
                            {
                                if (playerArchive.m_PlayerData.Goods[f].GoodsId == itemid)
                                {
                                    playerArchive.m_PlayerData.Goods[f].Count +=tables.TbChest.DataList[i].Num;
                                    isFound = true;
                                    break;
                                }
                            }

                            if (!isFound)
                            {
                                GoodsData duixiang = new GoodsData();
                                duixiang.GoodsId = itemid;
                                duixiang.Count = tables.TbChest.DataList[i].Num;
                                playerArchive.m_PlayerData.Goods.Add(duixiang);
                                isGoods = false;
                            }
                        }
                    }
                }
                // ItemShow takes the Item of every matching row whatever its Set, so the last
                // match in table order decides it; with no match it keeps its earlier value, which
                // is 0 for a new chest.
                itemData.ItemShow = int.Parse(tables.TbChest.DataList[i].Item);
            }
        }
    }

    /// <summary>
    /// 播放宝箱抽取的 出现动画
    /// </summary>
    public void Show(ItemData itemData)
    {
        Tables tables = Config.I.GameTables;
        var list = Assett.I.GetAsset<PrefabAsset>("PrefabAsset");
		
        //显示那些边框
        if (itemData.ItemShow < 100)
        {
            var Gold =Instantiate(GoldIcon,itemData.EnityGb.transform.Find("OpenBox").Find("Model"));
            Gold.SetActive(true);
            Gold.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 388, 0);
        }
        else
        {
            // For skins, the TbSkin row with the same Id names the prefab; it is spawned with that
            // row's BoxScale and Rotation, and its p, s, y and d children are hidden when present.
            for (int j=0;j< tables.TbSkin.DataList.Count;j++)
            {
                //改动了皮肤对应物品（名字）
                if (itemData.ItemShow == tables.TbSkin.DataList[j].Id)
                {
                    var Name = tables.TbSkin.DataList[j].Prefabname;
                    GameObject Model = Instantiate(list.m_Assets.Where(x => x.m_PrefabItemName.Equals(Name)).FirstOrDefault().PrefabItemOb, itemData.EnityGb.transform.Find("OpenBox").Find("Model"));
			
                    Model.transform.localScale = tables.TbSkin.DataList[j].BoxScale;
                    Model.transform.Rotate(tables.TbSkin.DataList[j].Rotation);
				
                    if (Model.transform.Find("p") != null)
                    {
                        Model.transform.Find("p").gameObject.SetActive(false);
                    }

                    if (Model.transform.Find("s") != null)
                    {
                        Model.transform.Find("s").gameObject.SetActive(false);
                    }

                    if (Model.transform.Find("y") != null)
                    {
                        Model.transform.Find("y").gameObject.SetActive(false);
                    }

                    if (Model.transform.Find("d") != null)
                    {
                        Model.transform.Find("d").gameObject.SetActive(false);
                    }
                }
            }
        }

        // The chest switches from Normal to OpenBox only if a Set 2 row's Item text equals the
        // decimal form of ItemShow; amounts above 100 hide the pieces icon.
        for (int j = 0; j < tables.TbChest.DataList.Count ; j++)
        {
            if (itemData.ItemShow.ToString() == tables.TbChest.DataList[j].Item && tables.TbChest.DataList[j].Set == 2)
            {
                itemData.EnityGb.transform.Find("OpenBox").gameObject.SetActive(true);
                itemData.EnityGb.transform.Find("Normal").gameObject.SetActive(false);
                itemData.EnityGb.transform.Find("OpenBox").Find("Text").GetComponent<Text>().text = ("x" + tables.TbChest.DataList[j].Num.ToString());
                if (tables.TbChest.DataList[j].Num >100)
                {
                    itemData.EnityGb.transform.Find("OpenBox").Find("PiecesIcon").gameObject.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// 再来三次
    /// </summary>
    public void VideoCount()
    {
        // Starts another round of three: only chests not yet opened get their Button back, and
        // VideoTemp counts the rounds granted.
        Count = 0;
        var leftCount = 3-Count;
        Count_Player.text = leftCount.ToString();
        VideoBtn.SetActive(false);

        for (int i = 0; i < m_ItemEx.m_ItemList.Count; i++)
        {
            m_ItemEx.m_ItemList[i].EnityGb.GetComponent<Button>().enabled = !m_ItemEx.m_ItemList[i].IsClick;
        }


        // After the first call VideoTemp is 1 and after the second it is 2, so when that round's
        // third pick lands, extract offers no more video.
        VideoTemp++;
    
        if (VideoTemp == 2)
        {
            VideoBtn.SetActive(false);
        }
    }

    public void Close()
    {
        // Picks a random map name, stores it as the current stage and loads that scene, then shows
        // the in-game panel.
        string mapName = RandomMap.GetRandomMap();
        Scenee.I.CurStageSceneName = mapName;
        GameState.m_ClickUI = ClickUI.CLICK;
        UI.I.CloseUI(UIName.LuckyDraw_9);
        SceneManager.LoadScene(Scenee.I.CurStageSceneName);
        UI.I.ShowUI(UIName.GameUIPanel);
    }
    
    
    public void DisposeUI()
    {
        // Runs only when chests exist; destroying each chest also removes the reward visuals
        // parented under it, and a new ItemEx is created for the next RefreshUI.
        if (m_ItemEx.m_ItemList != null && m_ItemEx.m_ItemList.Count > 0)
        {
            int itemCount = m_ItemEx.m_ItemList.Count;
            for (int i = 0; i < itemCount; i++)
            {
                if (m_ItemEx.m_ItemList[i] != null)
                {
                    Destroy(m_ItemEx.m_ItemList[i].EnityGb);
                }
            }
            m_ItemEx.m_ItemList.Clear();
            m_ItemEx = new ItemEx();
            m_ItemEx.m_ItemList=new List<ItemData>();
        }
    }

}
