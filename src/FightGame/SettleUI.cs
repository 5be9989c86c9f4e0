/*
 * Drives the end-of-match settlement screen: the player's level, score and best score, and an
 * eleven-row ranking list with the player in the middle. Init fetches the player and AI rank
 * archives once, and each later enable calls RefreshUI, which scores the match, builds the rows
 * and works out the player's new rank from the TbRank table. If the rank changed, a coroutine adds
 * filler rows, slides the rows, lifts the player's row out and back, and writes the reordered
 * entries into the AI archive. Video doubles the rank points and repeats the rank pass, and
 * OnDisable destroys the rows made.
 */
using BDFramework;
using BDFramework.Asset;
using BDFramework.Core;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FightGame
{
    public class SettleUI : MonoBehaviour
    {
        /// <summary>
        /// Click lock shared through GameState.m_ClickUI: Close sets it to CLICK and Update
        /// releases it after LockDua seconds. LastLockTime is reset together with CurLockTime, so
        /// the lock lasts until CurLockTime alone passes 0.5.
        /// </summary>
        public float CurLockTime { get; private set; } = 0; //按钮点击过后的时间
        public float LastLockTime { get; private set; } = 0; //上一次按钮点击的时间
        public float LockDua { get; private set; } = 0.5f; //按钮锁定的时长

        public Text PlayerLevel; //玩家等级
        public Text PlayerScore; //玩家分数
        public Text PlayerHighestScore; //玩家最高等级
        public GameObject InsItem; //排行榜条目
        public GameObject ContentRoot; //排行榜条目的父物体
        public GameObject CloseBtn; //关闭按钮
        public GameObject VideoBtn; //看视频得双倍奖励按钮
        public int playerScore; //玩家分数
        /// <summary>
        /// True until the first OnEnable, which then skips the refresh; later enables refresh the
        /// screen.
        /// </summary>
        public bool IsFirstShowBol; //是否是第一次显示



        private PlayerArchive PA = null; //玩家存档
        private RankAIArchive RA = null; //AI存档

        /// <summary>
        /// Eleven entries in screen order: AI list entries 0 to 4, the player at index 5, then AI
        /// entries 5 to 9; index i matches the row named i.
        /// </summary>
        private List<PlayerData> RankData = null; //排行榜数据
        private List<GameObject> Items = null; //条目

        /// <summary>
        /// Seconds since the last RefreshUI; the close button appears once it passes 5.
        /// </summary>
        private float CloseTime = 0; //关闭按钮倒计时

        /// <summary>
        /// Rank points this match adds to PlayerRankScore; starts equal to playerScore and Video
        /// doubles it.
        /// </summary>
        public int GetScore; //玩家得到的总分


        private void Awake()
        {
            Init();
        }

        private void OnEnable()
        {
            // Consumes the first enable only; the flag goes back to true only through Init.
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

        private void OnDisable()
        {
            // Destroys every row made by RefreshUI and the coroutines, so the next enable rebuilds
            // the list from scratch.
            for (int i = 0; i < Items.Count; i++)
            {
                Destroy(Items[i].gameObject);
            }
            Items.Clear();
        }

        private void Start()
        {
        }

        private void Update()
        {
            if (GameState.m_ClickUI == ClickUI.CLICK)
            {
                this.CurLockTime += Time.deltaTime;
                if (CurLockTime - LastLockTime > LockDua)
                {
                    LastLockTime = CurLockTime = 0;
                    GameState.m_ClickUI = ClickUI.NONE;
                }
            }

            CloseTime += Time.deltaTime;
            if(CloseTime > 5)
            {
                CloseBtn.SetActive(true);
            }


        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Must run before RefreshUI, which reads PA and RA and fills RankData and Items.
            IsFirstShowBol = true;
            PA = Archive.I.GetArchive<PlayerArchive>();
            RA = Archive.I.GetArchive<RankAIArchive>();

            RankData = new List<PlayerData>();
            Items = new List<GameObject>();

        }

        /// <summary>
        /// 刷新结算页面
        /// </summary>
        public void RefreshUI()
        {
            // ChangeScore sets playerScore and may raise the stored best score, so it runs before
            // the texts are filled.
            ChangeScore();
            CloseTime = 0;
            CloseBtn.SetActive(false);
            VideoBtn.SetActive(true);

            //刷新玩家等级、分数等
            PlayerLevel.text = PA.m_PlayerData.PlayerLevel.ToString();
            PlayerScore.text = playerScore.ToString();
            PlayerHighestScore.text = PA.m_PlayerData.PLayerHighestScore.ToString();

            this.GetScore = playerScore;
            Vector2 AnchorsMax;

            int temp;
            int getScoreTemp;

            //获得数据
            RankData.Clear();
            // Needs at least ten entries in the AI rank list. The player's own data object goes in
            // at index 5, so later writes through RankData[5] change the archive's player data.
            for (int i = 0; i < 5; i++)
            {
                RankData.Add(RA.m_RankAiList.RankList[i]);
            }

            RankData.Add(PA.m_PlayerData);

            for (int i = 5; i < 10; i++)
            {
                RankData.Add(RA.m_RankAiList.RankList[i]);
            }



            //排行榜显示条目
            AnchorsMax = new Vector2(0.5f, 0.5f);

            // Rows are named 0 to 10 and stacked 100 units apart, from y = -300 for i = 0 to y =
            // 700 for i = 10, so lower indices sit lower on screen and the player's row 5 sits at
            // y = 200.
            for (int i = 0; i < 11; i++)
            {

                GameObject g1 = GameObject.Instantiate(InsItem, ContentRoot.transform);
                g1.transform.name = i.ToString();
                g1.transform.localScale = Vector3.one;

                g1.SetActive(true);

                var rankText = g1.transform.Find("rank").GetComponent<Text>();
                var nameText = g1.transform.Find("name").GetComponent<Text>();
                var rankscoreText = g1.transform.Find("ranknum").GetComponent<Text>();

                var rt = g1.GetComponent<RectTransform>();
                rt.anchorMin = AnchorsMax;
                rt.anchorMax = AnchorsMax;
                Vector3 oldpos = rt.anchoredPosition3D;
                oldpos.z = 0;
                oldpos.x = 0;
                oldpos.y = -400;
                oldpos.y = oldpos.y + 100 * (i + 1);
                rt.anchoredPosition3D = oldpos;
                rankText.text = RankData[i].Rankid.ToString();
                nameText.text = RankData[i].PlayerName;
                rankscoreText.text = RankData[i].PlayerRankScore.ToString();

                Items.Add(g1);
            }



            // Gives the player's row the RankPlayer sprite to set it apart; the row is found by
            // its name 5.
            Sprite sprite = GameObject.Instantiate(Assett.I.GetAsset<SpriteAsset>("SpriteAsset").m_Assets.Where(x => x.m_SpriteName.Equals("RankPlayer")).FirstOrDefault().SpriteOb);

            ContentRoot.transform.Find("5").gameObject.GetComponent<Image>().sprite = sprite;

            temp = PA.m_PlayerData.Rankid;
            getScoreTemp = PA.m_PlayerData.PlayerRankScore + GetScore;
            // Walks TbRank from the last entry toward the first, setting Rankid at each entry
            // whose Score the new total reaches, and stops once the previous entry's Score is
            // higher. With Scores 300, 200, 100, 0 at indices 0 to 3 and a total of 250, it sets
            // the ranks of indices 3, 2 and 1, then stops, leaving index 1's Rank.
            for (int i = BDFramework.Config.I.GameTables.TbRank.DataList.Count - 1; i >= 0; i--)
            {
                if (getScoreTemp >= BDFramework.Config.I.GameTables.TbRank.DataList[i].Score)
                {
                    PA.m_PlayerData.Rankid = BDFramework.Config.I.GameTables.TbRank.DataList[i].Rank;                        
                }
                if (i == 0 || getScoreTemp < BDFramework.Config.I.GameTables.TbRank.DataList[i - 1].Score)
                {
                    break;
                }
            }

            // temp becomes how many rank numbers the player moved up: an old Rankid of 8 and a new
            // one of 6 give 2.
            temp = temp - PA.m_PlayerData.Rankid;
            if (temp == 0)
            {
                // Rank unchanged: the points are added directly and the player's row is updated in
                // place.
                PA.m_PlayerData.PlayerRankScore = PA.m_PlayerData.PlayerRankScore + GetScore;
                ContentRoot.transform.Find("5").transform.Find("rank").GetComponent<Text>().text = PA.m_PlayerData.Rankid.ToString();
                ContentRoot.transform.Find("5").Find("ranknum").GetComponent<Text>().text = PA.m_PlayerData.PlayerRankScore.ToString();
            }
            else
            {
                //排行发生变化，排名缩放置顶
                Transform _tf = ContentRoot.transform.Find("5").gameObject.transform;

                // Moving the row two levels up takes it out of ContentRoot, so the coroutine's
                // shifts of ContentRoot's rows leave it in place while it grows to 1.2 over one
                // second.
                _tf.transform.SetParent(ContentRoot.transform.parent.transform.parent);

                _tf.GetComponent<RectTransform>().DOScale(new Vector3(1.2f, 1.2f, 1f), 1);

                StartCoroutine(LoadSettlementInterface(temp, AnchorsMax, RA.m_RankAiList, _tf));
            }

        }

        /// <summary>
        /// Animates a rank gain of temp places, starting one second after the player's row is
        /// lifted. It appends temp filler entries and rows above the top row, updates the player's
        /// entry, and reorders the entries by Rankid. It then slides the rows down, puts the
        /// player's row back and saves ten of the reordered entries into the AI archive.
        /// </summary>
        IEnumerator LoadSettlementInterface(int temp, Vector2 anchorsMax, RankAiDataList rd, Transform tf)
        {
            yield return new WaitForSeconds(1f); //等待1秒

            PlayerData offlinerankdata;
            PlayerArchive PA = Archive.I.GetArchive<PlayerArchive>();

            // _rankid is the rank of the top entry (AI list index 9), and _name is the name of the
            // last row made, which is 10 after a fresh RefreshUI.
            int _rankid = RankData[RankData.Count - 1].Rankid;

            string _name = Items[Items.Count - 1].name;

            //添加数据块
            for (int i = 0; i < temp; i++)
            {
                // Each filler takes the TbRank entry one place better than the previous one: with
                // _rankid 20 and temp 2 it reads indices 18 and 17.
                offlinerankdata = new PlayerData();

                // Table index _rankid-2-i is the entry for rank _rankid-1-i, which holds only if
                // the Rank values in the table run 1, 2, 3 and so on in order; above rank 1 the
                // first entry is used again.
                offlinerankdata.Rankid = BDFramework.Config.I.GameTables.TbRank.DataList[System.Math.Max(_rankid - 1 - 1 - i, 0)].Rank;
                offlinerankdata.PlayerRankScore = BDFramework.Config.I.GameTables.TbRank.DataList[System.Math.Max(_rankid - 1 - 1 - i, 0)].Score;
                offlinerankdata.PlayerName = RankUI.GenerateSurname();

                RankData.Add(offlinerankdata);

                // The clone source is whichever active object named 0 the scene-wide Find returns;
                // new rows are named 11, 12 and so on when _name is 10.
                GameObject g1 = GameObject.Instantiate(GameObject.Find("0"), ContentRoot.transform);
                g1.transform.name = (int.Parse(_name) + i + 1).ToString();
                g1.transform.localScale = Vector3.one;

                var rt = g1.GetComponent<RectTransform>();
                rt.anchorMin = anchorsMax;
                rt.anchorMax = anchorsMax;

                // New rows stack 100 units above the row named _name: with that row at y = 700
                // they go to 800, 900 and so on.
                Vector3 t1 = ContentRoot.transform.Find(_name).GetComponent<RectTransform>().anchoredPosition3D;

                Vector3 oldpos = rt.anchoredPosition3D;

                Debug.Log("v3:" + t1.ToString());
                oldpos.z = 0;
                oldpos.x = 0;
                oldpos.y = t1.y;
                oldpos.y = oldpos.y + 100 * (i + 1);
                rt.anchoredPosition3D = oldpos;
                Debug.Log("我是" + rt.name + "+" + rt.anchoredPosition3D.ToString());

                Text rankText1 = g1.transform.Find("rank").GetComponent<Text>();
                Text nameText1 = g1.transform.Find("name").GetComponent<Text>();
                Text rankscoreText1 = g1.transform.Find("ranknum").GetComponent<Text>();

                rankText1.text = offlinerankdata.Rankid.ToString();
                nameText1.text = offlinerankdata.PlayerName;
                rankscoreText1.text = offlinerankdata.PlayerRankScore.ToString();

                Items.Add(g1);
            }

            // RankData[5] is still the player's entry here, because the fillers were appended
            // after it.
            RankData[5].Rankid = PA.m_PlayerData.Rankid;
            RankData[5].PlayerRankScore = PA.m_PlayerData.PlayerRankScore + GetScore;

            // A scene-wide Find is used because the player's row is no longer under ContentRoot.
            GameObject temprank = GameObject.Find("5").gameObject;

            temprank.transform.Find("rank").GetComponent<Text>().text = RankData[5].Rankid.ToString();
            temprank.transform.Find("ranknum").GetComponent<Text>().text = RankData[5].PlayerRankScore.ToString();

            List<PlayerData> TempRankData = new List<PlayerData>(); //临时存储的切换后的排行榜

            // Expects RankData to run from worse to better rank numbers. Every entry whose Rankid
            // is at least the player's goes first and temp1 keeps the last such index; then comes
            // the player, then everything after temp1. On a tie the player goes after the equal
            // entry.
            PlayerData tempRankItem = RankData[5];
            int temp1 = 0;
            RankData.RemoveAt(5); //移除插入的数据块
            for (int i = 0; i < RankData.Count; i++)
            {
                if (tempRankItem.Rankid <= RankData[i].Rankid)
                {
                    TempRankData.Add(RankData[i]);
                    temp1 = i;
                }
            }
            TempRankData.Add(tempRankItem);
            for (int i = temp1 + 1; i < RankData.Count; i++)
            {
                TempRankData.Add(RankData[i]);
            }

            // Raises by one the Rankid of the TempRankData entries from index 5 up to Count - 7
            // and shows RankData's Rankid on the row named i + 1; with 13 entries that covers
            // indices 5 and 6.
            for (int i = 5; i < TempRankData.Count - 6; i++)
            {
                TempRankData[i].Rankid = TempRankData[i].Rankid + 1;
                Transform _tf1 = ContentRoot.transform.Find((i + 1).ToString());

                var rankText1 = _tf1.transform.Find("rank").GetComponent<Text>();

                rankText1.text = RankData[i].Rankid.ToString();
            }

            // Slides rows down over one second. Rows 0 to 4, and rows whose index exceeds
            // childCount - 6, move by 100 * temp; the rows between move by 100 * (temp + 1). Row 5
            // is skipped, and childCount leaves it out while it is lifted.
            for (int i = 0; i < ContentRoot.transform.childCount; i++)
            {
                if (i != 5)
                {
                    var rt = ContentRoot.transform.Find(i.ToString()).GetComponent<RectTransform>();
                    Debug.Log("i" + i.ToString());
                    if (i < 5)
                    {
                        rt.DOAnchorPosY(rt.anchoredPosition3D.y - 100 * temp, 1);
                    }
                    else if (i > ContentRoot.transform.childCount - 6)
                    {
                        rt.DOAnchorPosY(rt.anchoredPosition3D.y - 100 * temp, 1);
                    }
                    else
                    {
                        rt.DOAnchorPosY(rt.anchoredPosition3D.y - 100 * (temp + 1), 1);
                    }
                }
            }
            tf = GameObject.Find("5").GetComponent<RectTransform>(); //获得玩家的2d组件

            // Waits for LoadParent, which returns the player's row to ContentRoot, before the
            // archive is rewritten.
            yield return StartCoroutine(LoadParent(tf));

            rd.RankList.Clear();//清空ai存档中的排行榜数据

            // Writes back ten entries: indices Count - 11 to Count - 7 and Count - 5 to the end,
            // leaving out Count - 6; with 13 entries that keeps 2 to 6 and 8 to 12.
            for (int i = TempRankData.Count - 11; i < TempRankData.Count - 6; i++)
            {
                rd.RankList.Add(TempRankData[i]);
            }
            for (int i = TempRankData.Count - 5; i < TempRankData.Count; i++)
            {
                rd.RankList.Add(TempRankData[i]);
            }


            // Both lists are emptied while the rows stay; Items still holds the rows for
            // OnDisable.
            TempRankData.Clear();
            RankData.Clear();

            yield return null;
        }

        /// <summary>
        /// After one second, starts shrinking the row back to scale 1 and reparents it to
        /// ContentRoot. SetParent keeps its world position, so it stays where it was on screen.
        /// </summary>
        IEnumerator LoadParent(Transform tf)
        {
            yield return new WaitForSeconds(1);
            tf.transform.DOScale(new Vector3(1, 1, 1), 1);
            tf.transform.SetParent(ContentRoot.transform);
        }

        //双倍得分
        public void Video()
        {
            BDFramework.Sound.I.PlaySound("button");
            // Doubling applies to the rank points; the rank scan below starts again from the
            // stored Rankid and PlayerRankScore.
            this.GetScore = this.GetScore * 2;


            int temp = PA.m_PlayerData.Rankid;
            int getScoreTemp = PA.m_PlayerData.PlayerRankScore + GetScore;

            // GetScore is even after doubling, so this is exactly three times the score set by
            // RefreshUI: 250 becomes 500 and then 750.
            playerScore = GetScore / 2 * 3;
            PlayerScore.text = playerScore.ToString();
            if (playerScore > PA.m_PlayerData.PLayerHighestScore)
            {
                PA.m_PlayerData.PLayerHighestScore = playerScore; 
            }
            PlayerHighestScore.text = PA.m_PlayerData.PLayerHighestScore.ToString();

            for (int i = BDFramework.Config.I.GameTables.TbRank.DataList.Count - 1; i >= 0; i--)
            {
                if (getScoreTemp >= BDFramework.Config.I.GameTables.TbRank.DataList[i].Score)
                {
                    PA.m_PlayerData.Rankid = BDFramework.Config.I.GameTables.TbRank.DataList[i].Rank;
                }
                if (i == 0 || getScoreTemp < BDFramework.Config.I.GameTables.TbRank.DataList[i - 1].Score)
                {
                    break;
                }
            }

            // Rebuilds the eleven entries from the AI archive, which a finished coroutine may
            // already have rewritten, with the player again at index 5.
            RankData.Clear();

            for (int i = 0; i < 5; i++)
            {
                RankData.Add(RA.m_RankAiList.RankList[i]);
            }

            RankData.Add(PA.m_PlayerData);

            for (int i = 5; i < 10; i++)
            {
                RankData.Add(RA.m_RankAiList.RankList[i]);
            }

            Vector2 AnchorsMax;

            AnchorsMax = new Vector2(0.5f, 0.5f);

            temp = temp - PA.m_PlayerData.Rankid;
            if (temp == 0)
            {
                PA.m_PlayerData.PlayerRankScore = PA.m_PlayerData.PlayerRankScore + GetScore;
                ContentRoot.transform.Find("5").transform.Find("rank").GetComponent<Text>().text = PA.m_PlayerData.Rankid.ToString();
                ContentRoot.transform.Find("5").Find("ranknum").GetComponent<Text>().text = PA.m_PlayerData.PlayerRankScore.ToString();
            }
            else
            {
                //排行发生变化，排名缩放置顶
                Transform _tf = ContentRoot.transform.Find("5").gameObject.transform;

                _tf.transform.SetParent(ContentRoot.transform.parent.transform.parent);

                _tf.GetComponent<RectTransform>().DOScale(new Vector3(1.2f, 1.2f, 1f), 1);

                StartCoroutine(LoadSettlementInterface1(temp, AnchorsMax, RA.m_RankAiList, _tf));
            }



            // Hidden so the doubling happens once per RefreshUI, which shows the button again.
            VideoBtn.SetActive(false);
        }

        /// <summary>
        /// Same steps as LoadSettlementInterface, except that rank labels are looked up relative to
        /// the last row's name, since rows from an earlier run may still exist.
        /// </summary>
        IEnumerator LoadSettlementInterface1(int temp, Vector2 anchorsMax, RankAiDataList rd, Transform tf)
        {
            yield return new WaitForSeconds(1f); //等待1秒

            PlayerData offlinerankdata;
            PlayerArchive PA = Archive.I.GetArchive<PlayerArchive>();

            int _rankid = RankData[RankData.Count - 1].Rankid;

            string _name = Items[Items.Count - 1].name;

            //添加数据块
            for (int i = 0; i < temp; i++)
            {
                offlinerankdata = new PlayerData();

                offlinerankdata.Rankid = BDFramework.Config.I.GameTables.TbRank.DataList[System.Math.Max(_rankid - 1 - 1 - i, 0)].Rank;
                offlinerankdata.PlayerRankScore = BDFramework.Config.I.GameTables.TbRank.DataList[System.Math.Max(_rankid - 1 - 1 - i, 0)].Score;
                offlinerankdata.PlayerName = RankUI.GenerateSurname();

                RankData.Add(offlinerankdata);

                GameObject g1 = GameObject.Instantiate(GameObject.Find("0"), ContentRoot.transform);
                g1.transform.name = (int.Parse(_name) + i + 1).ToString();
                g1.transform.localScale = Vector3.one;

                var rt = g1.GetComponent<RectTransform>();
                rt.anchorMin = anchorsMax;
                rt.anchorMax = anchorsMax;

                Vector3 t1 = ContentRoot.transform.Find(_name).GetComponent<RectTransform>().anchoredPosition3D;

                Vector3 oldpos = rt.anchoredPosition3D;

                oldpos.z = 0;
                oldpos.x = 0;
                oldpos.y = t1.y;
                oldpos.y = oldpos.y + 100 * (i + 1);
                rt.anchoredPosition3D = oldpos;

                Text rankText1 = g1.transform.Find("rank").GetComponent<Text>();
                Text nameText1 = g1.transform.Find("name").GetComponent<Text>();
                Text rankscoreText1 = g1.transform.Find("ranknum").GetComponent<Text>();

                rankText1.text = offlinerankdata.Rankid.ToString();
                nameText1.text = offlinerankdata.PlayerName;
                rankscoreText1.text = offlinerankdata.PlayerRankScore.ToString();

                Items.Add(g1);
            }

            RankData[5].Rankid = PA.m_PlayerData.Rankid;
            RankData[5].PlayerRankScore = PA.m_PlayerData.PlayerRankScore + GetScore;

            GameObject temprank = GameObject.Find("5").gameObject;

            temprank.transform.Find("rank").GetComponent<Text>().text = RankData[5].Rankid.ToString();
            temprank.transform.Find("ranknum").GetComponent<Text>().text = RankData[5].PlayerRankScore.ToString();

            List<PlayerData> TempRankData = new List<PlayerData>(); //临时存储的切换后的排行榜

            PlayerData tempRankItem = RankData[5];
            int temp1 = 0;
            RankData.RemoveAt(5); //移除插入的数据块
            for (int i = 0; i < RankData.Count; i++)
            {
                if (tempRankItem.Rankid <= RankData[i].Rankid)
                {
                    TempRankData.Add(RankData[i]);
                    temp1 = i;
                }
            }
            TempRankData.Add(tempRankItem);
            for (int i = temp1 + 1; i < RankData.Count; i++)
            {
                TempRankData.Add(RankData[i]);
            }

            for (int i = 5; i < TempRankData.Count - 6; i++)
            {
                TempRankData[i].Rankid = TempRankData[i].Rankid + 1;
                // Offset by _name - 9: when the last row is 10 this is row i + 1, as in
                // LoadSettlementInterface; when it is 12 it becomes row i + 3.
                Transform _tf1 = ContentRoot.transform.Find((i + int.Parse(_name) - 9).ToString());

                var rankText1 = _tf1.transform.Find("rank").GetComponent<Text>();

                rankText1.text = RankData[i].Rankid.ToString();
            }

            for (int i = 0; i < ContentRoot.transform.childCount; i++)
            {
                if (i != 5)
                {
                    var rt = ContentRoot.transform.Find(i.ToString()).GetComponent<RectTransform>();
                    if (i < 5)
                    {
                        rt.DOAnchorPosY(rt.anchoredPosition3D.y - 100 * temp, 1);
                    }
                    else if (i > ContentRoot.transform.childCount - 6)
                    {
                        rt.DOAnchorPosY(rt.anchoredPosition3D.y - 100 * temp, 1);
                    }
                    else
                    {
                        rt.DOAnchorPosY(rt.anchoredPosition3D.y - 100 * (temp + 1), 1);
                    }
                }
            }
            tf = GameObject.Find("5").GetComponent<RectTransform>(); //获得玩家的2d组件

            yield return StartCoroutine(LoadParent(tf));

            rd.RankList.Clear();//清空ai存档中的排行榜数据

            for (int i = TempRankData.Count - 11; i < TempRankData.Count - 6; i++)
            {
                rd.RankList.Add(TempRankData[i]);
            }
            for (int i = TempRankData.Count - 5; i < TempRankData.Count; i++)
            {
                rd.RankList.Add(TempRankData[i]);
            }


            TempRankData.Clear();
            RankData.Clear();

            yield return null;
        }

        /// <summary>
        /// playerScore is PlayerEx raised by one thousandth per point of PlayerHightCombe, rounded
        /// down: PlayerEx 200 with 250 gives 200 * 1.25 = 250. The best score is raised if it is
        /// beaten.
        /// </summary>
        public void ChangeScore()
        {
            float score = PA.m_PlayerData.PlayerEx * (1 + (float)PA.m_PlayerData.PlayerHightCombe / 1000);
            playerScore = (int)Mathf.Floor(score);

            if (playerScore > PA.m_PlayerData.PLayerHighestScore)
            {
                PA.m_PlayerData.PLayerHighestScore = playerScore;
            }
        }

        /// <summary>
        /// LoadScene switches scenes at the end of the frame, so the state reset and the panel
        /// calls below still run in this call. The click lock set first is released by Update after
        /// LockDua.
        /// </summary>
        public void Close()
        {
            BDFramework.Sound.I.PlaySound("click");
            GameState.m_ClickUI = ClickUI.CLICK;
            //1.关闭
            SceneManager.LoadScene("MainUI");

            //2.恢复复活状态
            GameState.reLifeByVideo = ReLifeByVideo.NONE;

            //3.sendevent:显示UI面板
            BDFramework.UI.I.ShowUI(UIName.GameUIPanel);
            BDFramework.UI.I.CloseUI(UIName.SettleUI);
        }

    }
}
