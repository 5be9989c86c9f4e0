/*
 * Runs the defeat panel: a five-second countdown shown as a radial fill and as a whole-second
 * number, after which it opens the settlement UI and closes itself. Every enable after the first
 * restarts the timer and sets the portrait to the sprite named after the saved player level. Video
 * revives the player through the stage manager, marks the revive as by video so the game HUD keeps
 * its run on reopening, and returns to that HUD. Close goes straight to settlement. Both handlers
 * and the timeout set the click lock first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LostPanel : MonoBehaviour
{
    /// <summary>
    /// 快死掉小游戲上的小人。
    /// </summary>
    public GameObject PlayerModel;
    /// <summary>
    /// 可视频复活的视频
    /// </summary>
    public GameObject RePlayer;
    /// <summary>
    /// 关闭界面
    /// </summary>
    public GameObject CloseBtn;
    /// <summary>
    /// 倒计时图片
    /// </summary>
    public Image CountDown;
    /// <summary>
    /// 倒计时数字
    /// </summary>
    public Text ReleaseCount;

    public bool IsFirstShowBol;
    public float time;
    float Duation = 5f;

    public bool Is;
    public float TempTime;
    public int CountDownTime;

    private float CurTime;
    private float LastTime;
    private float LastSecTime;
    private void Awake()
    {
        Init();
    }

    private void OnEnable()
    {
        // The enable that follows Awake only clears the flag; later enables restart the countdown.
        if (IsFirstShowBol)
        {
            IsFirstShowBol = !IsFirstShowBol;
        }
        else if (!IsFirstShowBol)
        {
            RefreshUI();
        }
    }
    private void OnDisable()
    {

    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
  
        time += Time.deltaTime;
        if (time>Duation)
        {
            FightGame.GameState.m_ClickUI = FightGame.ClickUI.CLICK;
            BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.SettleUI);
            BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.LostPanel);
        }
        else
        {
            // Fill drains from 1 to 0, e.g. time 2 gives (5 - 2) / 5 = 0.6.
            CountDown.fillAmount = (Duation - time) / Duation;
        }

        // Example: time 1.2 leaves 3.8, shown as 4.
        TempTime = Duation - time;
        CountDownTime = Mathf.CeilToInt(TempTime);

        
        ReleaseCount.text = CountDownTime.ToString();

    }
    public void Init()
    {
        IsFirstShowBol = true;
        Is = true;
        TempTime = Duation;
        CurTime = LastTime= 0;
    }
    public void RefreshUI()
    {
        TempTime = Duation;
        time = 0;
        // The archive and sprite asset are looked up on each refresh, so the portrait follows the
        // currently saved level.
        var PA = BDFramework.Archive.I.GetArchive<BDFramework.Core.PlayerArchive>();
        var SA = BDFramework.Assett.I.GetAsset<BDFramework.Asset.SpriteAsset>("SpriteAsset");


        var asset = SA.m_Assets.Where(x => x.m_SpriteName.Equals(PA.m_PlayerData.PlayerLevel.ToString()))
            .FirstOrDefault().SpriteOb;
        var tempSprite = GameObject.Instantiate(asset);
        PlayerModel.GetComponent<Image>().sprite = tempSprite;
    }
    public void Video()
    {
        BDFramework.Sound.I.PlaySound("button");
        FightGame.StageMgr.I.playerReLife(true);
        FightGame.GameState.m_ClickUI = FightGame.ClickUI.CLICK;
        // Gameing.ReFreshUI reads this value to keep score, level and timers instead of starting a
        // new run.
        FightGame.GameState.reLifeByVideo = FightGame.ReLifeByVideo.Video;
        BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.LostPanel);
        BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.Gameing);
    }

    public void Close()
    {
        BDFramework.Sound.I.PlaySound("click");
        FightGame.GameState.m_ClickUI = FightGame.ClickUI.CLICK;
        BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.SettleUI);
        BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.LostPanel);
    }
}
