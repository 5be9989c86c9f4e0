/*
 * Drives the in-game HUD. Each frame, Update advances the timers for the click lock, the combo
 * window, the double-score and big-level props and the extra-spin notice, toggles their display
 * objects, and rewrites the score, combo, rank and countdown texts. Other code reports game events
 * through the public methods, which mostly just set flags or counters for Update to act on. Awake
 * caches the player archive and the sprite asset. Every enable after the first calls ReFreshUI,
 * which resets the run unless the player came back through a video revive, and OnDisable writes
 * the score back to the archive.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Gameing : MonoBehaviour
{

    /// <summary>
    /// 经验值
    /// </summary>
    public Slider Experience;
    /// <summary>
    /// 左边头像
    /// </summary>
    public GameObject LeftHead;
    /// <summary>
    /// 右边头像
    /// </summary>
    public GameObject RightHead;
    /// <summary>
    /// 抽奖值
    /// </summary>
    public GameObject Choujiang;
    /// <summary>
    /// 暂停
    /// </summary>
    public GameObject Pause;
    /// <summary>
    /// 双倍积分
    /// </summary>
    public GameObject DoubleObj;
    /// <summary>
    /// 连击
    /// </summary>
    public GameObject CombeObj;
    /// <summary>
    /// 到达某关
    /// </summary>
    public GameObject BigObj;
    /// <summary>
    /// 多个掷骰子
    /// </summary>
    public GameObject MoreIns;
    /// <summary>
    /// 暂停界面
    /// </summary>
    public GameObject PauseObj;
    /// <summary>
    /// 抽奖界面
    /// </summary>
    public GameObject ChoujiangPanel;
    /// <summary>
    /// 简易
    /// </summary>
    public GameObject JianYan;
    /// <summary>
    /// 满级
    /// </summary>
    public GameObject Max;

    /* UI文本*/
    /// <summary>
    /// 当前经验
    /// </summary>
    public Text NowEXpr;
    /// <summary>
    /// 排名
    /// </summary>
    public Text Rank;
    /// <summary>
    /// 连击
    /// </summary>
    public Text COmbo;
    /// <summary>
    /// 双倍时间
    /// </summary>
    public Text DoubleTime;
    /// <summary>
    /// 到达某关
    /// </summary>
    public Text BigTime;

    /// <summary>
    /// Set true by Init, so OnEnable skips ReFreshUI on the first enable and then clears the flag;
    /// every later enable refreshes.
    /// </summary>
    private bool IsFirstShowBol;

    /// <summary>
    /// 双倍
    /// </summary>
    public bool IsDouble;
    /// <summary>
    /// 到达某关
    /// </summary>
    public bool IsBig;

    /// <summary>
    /// 双倍时间到 ,但是还有双倍
    /// </summary>
    public bool DoubleBig;

    /// <summary>
    /// 3个时间重合
    /// </summary>
    public bool DoubleDouble;


    /// <summary>
    /// 抽奖时额外增加
    /// </summary>
    public bool ChouCao;
    /// <summary>
    /// 暂停界面打开时
    /// </summary>
    public static bool IsPause;
    /// <summary>
    /// 玩家获胜
    /// </summary>
    public bool IsPlayerWin;
    /// <summary>
    /// 玩家死亡
    /// </summary>
    public bool IsPlayerDath;

    /// <summary>
    /// Fetched once in Init; ReFreshUI, PlayerLevel and OnDisable read or write its m_PlayerData.
    /// </summary>
    private BDFramework.Core.PlayerArchive PA;

    /// <summary>
    /// 经验值进度条
    /// </summary>
    public Slider ExSlider;


    /// <summary>
    /// 失控时间
    /// </summary>
    public float CurLockTime { get; private set; }
    /// <summary>
    /// 上一次失控的时间
    /// </summary>
    public float LastLockTime { get; private set; }
    /// <summary>
    /// 失控时间持续时间 
    /// </summary>
    public float LockDua { get; private set; }



    /// <summary>
    /// 玩家杀死总数
    /// </summary>
    public int PlayerAllKill;
    /// <summary>
    /// 玩家连续杀死数
    /// </summary>
    public int PlayerComboKill;
    /// <summary>
    /// 当前玩家经验
    /// </summary>
    public float NowEx;
    /// <summary>
    /// 当前玩家排名
    /// </summary>
    public float NowProbability;
    /// <summary>
    /// 玩家当前的等级
    /// </summary>
    public int PlayerLevelNow;
    /// <summary>
    /// 当前等级经验值
    /// </summary>
    public float NowLevelEx;
    /// <summary>
    /// 连击时间
    /// </summary>
    public float CombeTime;
    /// <summary>
    /// 双倍持续时间
    /// </summary>
    public float doubleTime;
    /// <summary>
    /// 大圈持续时间
    /// </summary>
    public float bigTime;
    /// <summary>
    /// 掷骰子持续时间
    /// </summary>
    public float MoreInsTime;
    /// <summary>
    /// Seconds MoreIns has been visible while ChouCao is set; Update hides MoreIns and zeroes this
    /// at 2 seconds.
    /// </summary>
    public float InsReMoveTime;



    /// <summary>
    /// 双倍持续时间
    /// </summary>
    public float p_DoubleTime;
    /// <summary>
    /// 大圈持续时间
    /// </summary>
    public float p_BigTime;

    //双倍时间
    private float DoubleIntMinutes;
    /// <summary>
    /// Together with DoubleIntMinutes, holds the remaining double-score time split into whole
    /// minutes and seconds, for ShowDoubleTime. Both keep their last values after the effect ends.
    /// </summary>
    private float DoubleSecound;
    //大关时间
    private float BigIntMinutes;
    /// <summary>
    /// Same split as the double-score pair, for the big-level countdown shown by ShowBigTime.
    /// </summary>
    private float BigSecound;


    /// <summary>
    /// 用来判断是否双倍的数据判断
    /// </summary>
    private int doubleCount;

    /// <summary>
    /// Counts ToHightLevel pickups since the last expiry; a second pickup sets DoubleBig, which
    /// restarts bigTime.
    /// </summary>
    private int bigCount;


    /// <summary>
    /// 上次连击的条数
    /// </summary>
    public int LastCombe;


    /// <summary>
    /// Head portraits are picked from its m_Assets by sprite name equal to a level number.
    /// </summary>
    private BDFramework.Asset.SpriteAsset SA;
    /// <summary>
    /// Init runs here, so PA and SA are set before any later enable calls ReFreshUI.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    private void OnEnable()
    {
            // The enable that follows Awake only clears the flag; the refresh would reset a run
            // that has just been set up.
            if (IsFirstShowBol)
            {
                IsFirstShowBol = !IsFirstShowBol;

            }
            else if (!IsFirstShowBol)
            {
                ReFreshUI();
            }
    }

    private void OnDisable()
    {
        // Only the integer part is stored, e.g. 1234.7 becomes 1234.
        PA.m_PlayerData.PlayerEx = (int)NowEx;
    }
    void Start ()
    {

    }
    void Update () {
        // While input is locked (CLICK), time accumulates, and the lock clears after LockDua
        // seconds. LastLockTime is only ever set to 0, so the test is effectively CurLockTime >
        // LockDua, i.e. about 0.2 s after ReFreshUI.
        if (FightGame.GameState.m_ClickUI == FightGame.ClickUI.CLICK)
        {
            CurLockTime += Time.deltaTime;
            if (CurLockTime - LastLockTime > LockDua)
            {
                LastLockTime = CurLockTime = 0;
                FightGame.GameState.m_ClickUI = FightGame.ClickUI.NONE;
            }
        }

        // Runs every frame and is zeroed by PlayerCombe, so it measures the seconds since the last
        // kill.
        CombeTime += Time.deltaTime;

        MoreInsTime += Time.deltaTime;
        // ChouCao is set through ShowChongchao; MoreIns stays visible for 2 seconds, then the flag
        // clears itself.
        if (ChouCao)
        {
            MoreIns.SetActive(true);
            InsReMoveTime += Time.deltaTime;
            if (InsReMoveTime >= 2)
            {
                MoreIns.SetActive(false);
                InsReMoveTime = 0;
                ChouCao = false;
            }
        }
        if (IsPause)
        {
            PauseObj.SetActive(true);
        }
        else
        {
            PauseObj.SetActive(false);
        }
        // Setting CLICK here also starts the short click lock handled at the top of Update. Both
        // flags stay set until ReFreshUI clears them.
        if (IsPlayerWin)
        {
            FightGame.GameState.m_ClickUI = FightGame.ClickUI.CLICK;
            BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.VictoryPanel);
            BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.Gameing);
        }
        if (IsPlayerDath)
        {
            FightGame.GameState.m_ClickUI = FightGame.ClickUI.CLICK;
            BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.LostPanel);
            BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.Gameing);
        }
        // Two seconds without a kill ends the combo: the count drops to 0 and the display hides.
        // Otherwise any positive count keeps it visible.
        if (CombeTime >= 2)
        {
            PlayerComboKill = 0;
            CombeTime = 0;
            CombeObj.SetActive(false);
        }
        if (PlayerComboKill > 0)
        {
            CombeObj.SetActive(true);
        }

        if (IsDouble)
        {
            DoubleObj.SetActive(true);
            doubleTime += Time.deltaTime;
             // Example: p_DoubleTime 90 and doubleTime 25.6 give passedSeconds 25 and leftSeconds
             // 65, so DoubleIntMinutes is 1 and DoubleSecound is 5.
             var passedSeconds = Mathf.Floor(doubleTime);
            var leftSeconds = p_DoubleTime - passedSeconds;
            var leftMinutes = leftSeconds / 60;
            DoubleIntMinutes = Mathf.Floor(leftMinutes);
            DoubleSecound = leftSeconds - DoubleIntMinutes * 60;
            // Expiry also zeroes doubleCount, so the next pickup counts as a first one again.
            if (doubleTime >= p_DoubleTime)
            {
                IsDouble = false;
                doubleTime = 0;
                DoubleObj.SetActive(false);
                doubleCount = 0;
            }

            // Set by PlayerChiProp on a repeat pickup; restarting doubleTime at 0 gives a full
            // p_DoubleTime from now instead of stacking.
            if (DoubleDouble)
            {
                doubleTime = 0;
                DoubleDouble = false;
            }
        }
        // Called even when the effect is off, so the text keeps showing the last computed minutes
        // and seconds.
        ShowDoubleTime();

        // Mirrors the double-score block, except that JianYan is hidden while the effect is active
        // and shown again on expiry.
        if (IsBig)
        {
            BigObj.SetActive(true);
            JianYan.SetActive(false);
            bigTime += Time.deltaTime;
            
            var passedSeconds = Mathf.Floor(bigTime);
            var leftSeconds = p_BigTime - passedSeconds;
            var leftMinutes = leftSeconds / 60;
            BigIntMinutes = Mathf.Floor(leftMinutes);
            BigSecound = leftSeconds - BigIntMinutes * 60;
            if (bigTime >= p_BigTime)
            {
                IsBig = false;
                bigTime = 0;
                BigObj.SetActive(false);
                JianYan.SetActive(true);
                bigCount = 0;
            }

            if (DoubleBig)
            {
                bigTime = 0;
                DoubleBig = false;
            }
        }
        ShowBigTime();
        ShowScore();
        ShowCombo();
        ShowRank();
    }




    /// <summary>
    /// Only resets the prop flags and looks up the archive and sprite asset; the full HUD reset is
    /// in ReFreshUI.
    /// </summary>
    public void Init()
    {
        IsFirstShowBol = true;
        IsDouble = false;
        IsBig = false;
        DoubleBig = false;
        PA = BDFramework.Archive.I.GetArchive<BDFramework.Core.PlayerArchive>();
        SA = BDFramework.Assett.I.GetAsset<BDFramework.Asset.SpriteAsset>("SpriteAsset");
    }


    public void ReFreshUI()
    {
        DoubleBig = false;
        DoubleDouble = false;
        // After a video revive, only the death flag and the draw panel are reset, so score, level,
        // combo and prop timers carry on. Any other entry fully resets the run.
        if (FightGame.GameState.reLifeByVideo == FightGame.ReLifeByVideo.Video)
        {
            IsPlayerDath = false;
            ChoujiangPanel.SetActive(false);
        }
        else
        {
            ExSlider.value = 0f;
            IsPlayerWin = false;
            IsDouble = false;
            IsBig = false;
            PlayerAllKill = 0;
            PlayerComboKill = 0;
            NowEx = 0f;
            NowLevelEx = 0f;
            IsPlayerDath = false;
            ChouCao = false;
            IsPause = false;
            Max.SetActive(false);
            DoubleObj.SetActive(false);
            CombeObj.SetActive(false);
            BigObj.SetActive(false);
            MoreIns.SetActive(false);
            PauseObj.SetActive(false);
            JianYan.SetActive(true);
            RightHead.SetActive(true);
            // A new run starts from the archive's opening level rather than the last level
            // reached.
            PlayerLevelNow = PA.m_PlayerData.PlayerLevelOpenGame;
            PA.m_PlayerData.PlayerEx = 0;
            ChoujiangPanel.SetActive(true);
        }

        LockDua = 0.2f;
        
        // The left portrait is the sprite named after the current level and the right one the next
        // level, e.g. level 3 uses "3" and "4". Instantiate gives each Image its own Sprite copy.
        var asset = SA.m_Assets.Where(x => x.m_SpriteName.Equals(PlayerLevelNow.ToString())).FirstOrDefault()
            .SpriteOb;
        var tempSprite = GameObject.Instantiate(asset);
        LeftHead.GetComponent<Image>().sprite = tempSprite;
        
        var rightasset = SA.m_Assets.Where(x => x.m_SpriteName.Equals((PlayerLevelNow + 1).ToString())).FirstOrDefault()
            .SpriteOb;
        var righttempSprite = GameObject.Instantiate(rightasset);
        RightHead.GetComponent<Image>().sprite = righttempSprite;
        // Checks the archive's opening level, which equals PlayerLevelNow after a full reset. At
        // 12, the Max badge replaces the next-level portrait.
        if (PA.m_PlayerData.PlayerLevelOpenGame == 12)
        {
            Max.SetActive(true);
            RightHead.SetActive(false);
        }
    }

    /// <summary>
    /// 显示积分
    /// </summary>
    public void ShowScore()
    {
        NowEXpr.text = NowEx.ToString();
    }
    /// <summary>
    /// 显示排名
    /// </summary>
    public void ShowRank()
    {
        // Maps the score onto a percentage that falls linearly to 0 at 27000. Example: 6750 /
        // 27000 = 0.25, formatted "0.2500", times 100 = 25, so the rank shows 75%.
        if (NowEx <= 27000)
        {

            double num = NowEx / 27000f;
            // The N4 format rounds the ratio to four decimals, which leaves at most two decimals
            // in the percentage.
            float result = float.Parse(string.Format("{0:N4}", num)) * 100;
            NowProbability = 100 - result;
        }
        else
        {
            // Scores above 27000 show a fixed 0.1% instead of going to zero or negative.
            NowProbability = 0.1f;
        }
        Rank.text = NowProbability.ToString() + "%";
    }
    /// <summary>
    /// 显示当前的经验进度条
    /// </summary>
    public void ShowExprienceSlide()
    {
        // Finds the config row whose Id equals the current level and uses the following row as the
        // next level's requirement. Example: requirements 100 and 250 with NowLevelEx 175 give 75
        // / 150 = 0.5.
        for (int i = 0; i < BDFramework.Config.I.GameTables.TbSaiDao.DataList.Count; i++)
        {
            if (PlayerLevelNow == BDFramework.Config.I.GameTables.TbSaiDao.DataList[i].Id)
            {
                var temp1 = NowLevelEx - BDFramework.Config.I.GameTables.TbSaiDao.DataList[i].Leveluprequire;
                if (PlayerLevelNow == 12)
                {
                    ExSlider.value = 1;
                }
                else
                {
                    var temp2 = BDFramework.Config.I.GameTables.TbSaiDao.DataList[i + 1].Leveluprequire -
                                BDFramework.Config.I.GameTables.TbSaiDao.DataList[i].Leveluprequire;
                    ExSlider.value = temp1 / temp2;
                    // A ratio of 1 or more means the next threshold has been reached, and the bar
                    // is shown empty for the new level.
                    if ((temp1/temp2) >= 1)
                    {
                        ExSlider.value = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 显示连击数
    /// </summary>
    public void ShowCombo()
    {
        COmbo.text = "X " + PlayerComboKill.ToString();
    }

    /// <summary>
    /// 显示双倍时间
    /// </summary>
    public  void ShowDoubleTime()
    {
        // Pads minutes and seconds to two digits each, e.g. 1 min 5 s gives "01:05", 12 min 5 s
        // gives "12:05" and 1 min 30 s falls to the last branch as "01:30".
        if (DoubleIntMinutes >= 10 && DoubleSecound >=10)
        {
            DoubleTime.text = DoubleIntMinutes.ToString() + ":" + DoubleSecound.ToString();
        }
        else if (DoubleIntMinutes<10 && DoubleSecound<10)
        {
                DoubleTime.text = "0" + DoubleIntMinutes.ToString() + ":0" + DoubleSecound.ToString();
        }
        else if (DoubleIntMinutes >= 10 && DoubleSecound < 10)
        {
            DoubleTime.text = DoubleIntMinutes.ToString() + ":0" + DoubleSecound.ToString();

        }
        else
        {
            DoubleTime.text = "0" + DoubleIntMinutes + ":" + DoubleSecound;

        }
    }
    /// <summary>
    /// 显示大关时间
    /// </summary>
    public void ShowBigTime()
    {
        // Uses the same two-digit padding as ShowDoubleTime, applied to the big-level countdown.
        if (BigIntMinutes >= 10 && BigSecound >= 10)
        {
            BigTime.text = BigIntMinutes.ToString() + ":" + BigSecound.ToString();
        }
        else if (BigIntMinutes < 10 && BigSecound < 10)
        {
            BigTime.text = "0" + BigIntMinutes.ToString() + ":0" + BigSecound.ToString();
        }
        else if (BigIntMinutes >= 10 && BigSecound < 10)
        {
            BigTime.text = BigIntMinutes.ToString() + ":0" + BigSecound.ToString();

        }
        else
        {
            BigTime.text = "0" + BigIntMinutes + ":" + BigSecound;

        }
    }
    /// <summary>
    /// 显示抽奖界面
    /// </summary>
    public void ShowChouJiang()
    {
        Choujiang.SetActive(true);
    }
    /// <summary>
    /// 抽奖完成以后的额外添加1个 转1圈的时间
    /// </summary>
    /// <param name="show"></param>
    public void ShowChongchao(bool show)
    {
        // Only sets the flag; Update shows MoreIns and clears it after 2 seconds.
        ChouCao = show;
    }
    /// <summary>
    /// 当玩家吃到奖励道具时
    /// </summary>
    /// <param name="addexp"></param>
    ///  <param name="curexp"></param>
    public  void ShowPlayerExpChange(int addexp,int curexp)
    {
        // NowEx accumulates each gain as the run score, while NowLevelEx is replaced by the
        // caller's total before the bar is recalculated.
        NowEx += addexp;
        NowLevelEx = curexp;
        ShowExprienceSlide();
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public  void ShowPauseUI(bool op)
    {
        // IsPause is static, so every instance sees it; Update copies it onto PauseObj each frame.
        IsPause = op;
    }
    /// <summary>
    /// 玩家输赢  TRUE 是赢
    /// </summary>
    public  void PlayerWinOrDefreated(bool win)
    {
        IsPlayerWin = win;
    }
    /// <summary>
    /// 玩家死亡
    /// </summary>
    public void PlayerDead()
    {
        IsPlayerDath = true;
    }

    /// <summary>
    /// 玩家吃到的道具
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="cd">持续时间(对增加积分无效)</param>
    public void PlayerChiProp(BDFramework.PropType type,int id,float cd)
    {
       // Each pickup sets the active flag and takes cd as the new duration. A second pickup of the
       // same kind before expiry sets DoubleDouble or DoubleBig, so Update restarts that timer.
       // ReLife and ZhaDan change nothing on the HUD.
       switch (type)
        {
            case BDFramework.PropType.DoubleScore:
                IsDouble = true;
                p_DoubleTime = cd;
                doubleCount++;
                if (doubleCount >= 2)
                {
                    DoubleDouble = true;
                }
                break;
            case BDFramework.PropType.ToHightLevel:
                IsBig = true;
                bigCount++;
                p_BigTime = cd;
                if (bigCount >= 2)
                {
                    DoubleBig = true;
                }
                break;
            case BDFramework.PropType.ReLife:
                break;
            case BDFramework.PropType.ZhaDan:
                break;
        }
    }
    /// <summary>
    /// 玩家连杀
    /// </summary>
    public  void PlayerCombe(int m_Combe)
    {
        PlayerAllKill += m_Combe;
        PlayerComboKill += m_Combe;
        CombeTime = 0;
        // Stops any running Scale pulse and resets the scale to 1 first, so rapid kills restart
        // the pulse cleanly instead of overlapping. This stops every coroutine on this component,
        // and Scale is the only one started here.
        StopAllCoroutines();
        CombeObj.transform.localScale = new Vector3(1, 1, 1);
        StartCoroutine(Scale());

    }
    /// <summary>
    /// 播放连杀后动画
    /// </summary>
    /// <returns></returns>
    IEnumerator Scale()
    {
        // The DOTween scale-up takes 0.1 s and is then held until 0.2 s; the scale-down follows
        // the same timing.
        CombeObj.transform.DOScale(new Vector3(1.2f, 1.2f, 1), 0.1f);
        yield return new WaitForSeconds(0.2f);
        CombeObj.transform.DOScale(new Vector3(1.0f, 1.0f, 1), 0.1f);
        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// 玩家当前的等级
    /// </summary>
    /// <param name="level"></param>
    public  void PlayerLevel(int level)
    {
        // Saves the level to the archive and redraws both portraits the same way ReFreshUI does.
        // Unlike ReFreshUI, it tests the level just set for the maximum of 12.
        PlayerLevelNow = level ;
        PA.m_PlayerData.PlayerLevel = PlayerLevelNow;
        Debug.Log("level111+" + level);
        var asset = SA.m_Assets.Where(x => x.m_SpriteName.Equals(PlayerLevelNow.ToString())).FirstOrDefault().SpriteOb;
        var tempSprite = GameObject.Instantiate(asset);
        LeftHead.GetComponent<Image>().sprite = tempSprite;

        var rightasset = SA.m_Assets.Where(x => x.m_SpriteName.Equals((PlayerLevelNow + 1).ToString())).FirstOrDefault()
            .SpriteOb;
        var righttempSprite = GameObject.Instantiate(rightasset);
        RightHead.GetComponent<Image>().sprite = righttempSprite;
        if (PlayerLevelNow == 12)
        {
            Max.SetActive(true);
            RightHead.SetActive(false);
        }
    }
}
