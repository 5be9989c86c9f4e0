/*
 * Runs a start-menu panel. Each time it is re-enabled, it reloads the player save, hides the sound
 * and vibration buttons, plays a cue and starts a hand pointer swinging between two anchor points.
 * The settings dropdown reads and toggles the saved sound and vibration flags, and shows a "No"
 * mark when a flag is on. Both navigation handlers set the shared click lock in GameState, which
 * Update clears after LockDua seconds, and then swap this panel for another UI. Init must run
 * before the first enable. PA is filled only by RefreshUI or SetSound, so OnSetDropdown relies on
 * one of them having run first.
 */
using BDFramework;
using BDFramework.Core;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FightGame
{
    public class GameUIPanel : MonoBehaviour
    {
        #region 其他控件
        public GameObject SetDropdown = null;
        public GameObject SoundBtn = null;
        public GameObject ShockBtn = null;
        public GameObject Hand = null;
        //tween 
        Tweener tweenpath;
        /// <summary>
        /// 第一个
        /// </summary>
        [Header("曲线点1")]
        public GameObject tag1 = null;
        /// <summary>
        /// 第二个
        /// </summary>
        [Header("曲线点2")]
        public GameObject tag2 = null;
        [Header("曲线点3")]
        public GameObject tag3 = null;
        [Header("曲线点4")]
        public GameObject tag4 = null;
        /// <summary>
        /// 总时间
        /// </summary>
        [Header("总时间")]
        public float time;
        /// <summary>
        /// 延迟多少秒开始
        /// </summary>
        [Header("延迟多少秒开始")]
        public float times;
        /// <summary>
        /// 是否是第一次显示
        /// </summary>
        public bool IsFirstShowBol;
        //标记玩家存档表
        PlayerArchive PA;
        //感放效果是否开启
        bool IsOpenSound = false;
        #endregion

        #region 防快速点击时间

        public float CurLockTime { private set; get; }

        public float LastLockTime { private set; get; }

        /// <summary>
        /// Lock length in seconds. Update compares it against CurLockTime - LastLockTime.
        /// </summary>
        public float LockDua { private set; get; }

        #endregion

        private void Awake()
        {
        }
        private void OnEnable()
        {
            // The first enable after Init only clears the flag, so the panel is not refreshed on
            // its initial showing. Every later enable falls through to RefreshUI.
            if(IsFirstShowBol)
            {
                IsFirstShowBol = !IsFirstShowBol;
                return;
            }
            
            if(!IsFirstShowBol)
            {
                RefreshUI();
            }
        }
        private void OnDisable()
        {
            // Stops the MoveRight/MoveLeft chain, so the MoveHand call on the next enable does not
            // leave two chains running at once.
            StopAllCoroutines();
        }
        // Use this for initialization
        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
            //防快速点击
            if (GameState.m_ClickUI == ClickUI.CLICK)
            {
                CurLockTime += Time.deltaTime;
                // LastLockTime is zeroed on release, so this test is really elapsed lock time >
                // LockDua. For example, with LockDua 0.5 at 60 fps, about 30 frames pass before
                // ClickUI returns to NONE.
                if (CurLockTime - LastLockTime > LockDua)
                {
                    LastLockTime = CurLockTime = 0;
                    GameState.m_ClickUI = ClickUI.NONE;
                }
            }
        }

        public void Init()
        {
            // Arms the skip in OnEnable, so it has to be called before the panel is first enabled.
            IsFirstShowBol = true;
        }
        /// <summary>
        /// 刷新数据
        /// </summary>
        public void RefreshUI()
        {
            // Caches the save in PA, which OnSetDropdown reads later.
            PA = BDFramework.Archive.I.GetArchive<PlayerArchive>();
            IsOpenSound = PA.m_PlayerData.PlayerSetSound;
            SoundBtn.SetActive(false);
            ShockBtn.SetActive(false);
            Sound.I.PlaySound("onelevel");
            MoveHand();
        }
        public void OnSetDropdown()
        {
            Sound.I.PlaySound("button");
            // Whether the Sound child is visible stands for whether the whole dropdown is open. If
            // it is open, both entries and their marks are hidden. If it is closed, both entries
            // are shown and their marks are set.
            if (SetDropdown.transform.Find("Sound").gameObject.activeSelf == true)
            {
                SetDropdown.transform.Find("Sound").Find("No").gameObject.SetActive(false);
                SetDropdown.transform.Find("Sound").gameObject.SetActive(false);
                SetDropdown.transform.Find("Vibration").Find("No").gameObject.SetActive(false);
                SetDropdown.transform.Find("Vibration").gameObject.SetActive(false);
            }
            else
            {
                SetDropdown.transform.Find("Sound").gameObject.SetActive(true);
                SetDropdown.transform.Find("Vibration").gameObject.SetActive(true);
                // Both marks are read directly from the save.
                if (PA.m_PlayerData.PlayerSetSound)
                {
                    SetDropdown.transform.Find("Sound").Find("No").gameObject.SetActive(true);
                }
                else
                {
                    SetDropdown.transform.Find("Sound").Find("No").gameObject.SetActive(false);
                }
                if (PA.m_PlayerData.PlayerSetvibration)
                {
                    SetDropdown.transform.Find("Vibration").Find("No").gameObject.SetActive(true);
                }
                else
                {
                    SetDropdown.transform.Find("Vibration").Find("No").gameObject.SetActive(false);
                }
            }
        }
        public void SetSound()
        {
            Sound.I.PlaySound("button");
            PA = BDFramework.Archive.I.GetArchive<PlayerArchive>();
            // openNo is the new flag value. True mutes game sound and shows the No mark; false
            // unmutes and hides it.
            bool openNo = !PA.m_PlayerData.PlayerSetSound;
            PA.m_PlayerData.PlayerSetSound = openNo;
            Sound.I.MuteGameSound(openNo);
            if (openNo)
            {
                SetDropdown.transform.Find("Sound").Find("No").gameObject.SetActive(true);
            }
            else
            {
                SetDropdown.transform.Find("Sound").Find("No").gameObject.SetActive(false);
            }
        }

        public void setVibration()
        {
            Sound.I.PlaySound("button");
            PlayerArchive pa = BDFramework.Archive.I.GetArchive<PlayerArchive>();
            // The same toggle as SetSound, but for vibration. Only the saved flag and its mark
            // change, and no sound or other system is told.
            bool openNo = !pa.m_PlayerData.PlayerSetvibration;
            pa.m_PlayerData.PlayerSetvibration = openNo;
            if (openNo)
            {
                SetDropdown.transform.Find("Vibration").Find("No").gameObject.SetActive(true);
            }
            else
            {
                SetDropdown.transform.Find("Vibration").Find("No").gameObject.SetActive(false);
            }
        }

        #region 手播放逻辑

        Vector3[] Path = new Vector3[2];
        public void MoveHand()
        {
            StartCoroutine(MoveRight());
        }
        /// <summary>
        /// Two legs call each other in a ping-pong. Each leg tweens the hand linearly to a tag over
        /// 1.5 s, waits the same 1.5 s, then starts the other leg as a new coroutine. Tag positions
        /// are read at the start of each leg, so moving tag1 or tag2 takes effect on the next leg.
        /// </summary>
        IEnumerator MoveRight()
        {
            Vector3 Refer = tag2.GetComponent<RectTransform>().anchoredPosition3D;

            Hand.GetComponent<RectTransform>().DOAnchorPos3D(Refer, 1.5f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(1.5f);

            StartCoroutine(MoveLeft());
        }
        IEnumerator MoveLeft()
        {
            Vector3 Refer = tag1.GetComponent<RectTransform>().anchoredPosition3D;

            Hand.GetComponent<RectTransform>().DOAnchorPos3D(Refer, 1.5f).SetEase(Ease.Linear);

            yield return new WaitForSeconds(1.5f);

            StartCoroutine(MoveRight());
        }
        #endregion

        #region UI逻辑

        /// <summary>
        /// The CLICK state lives in GameState, so it stays set after this panel closes until code
        /// such as this class's Update clears it.
        /// </summary>
        public void OpenGameing()
        {
            Sound.I.PlaySound("button");
            GameState.m_ClickUI = ClickUI.CLICK;
            //打开游戏界面
            UI.I.ShowUI(UIName.Gameing);
            //关闭自己
            UI.I.CloseUI(UIName.GameUIPanel);
        }

        public void OpenShop()
        {
            Sound.I.PlaySound("button");
            GameState.m_ClickUI = ClickUI.CLICK;
            //打开商店界面
            UI.I.ShowUI(UIName.ShopUI);
            //关闭自己
            UI.I.CloseUI(UIName.GameUIPanel);
        }

        #endregion
    }
}
