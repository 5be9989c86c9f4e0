/*
 * Runs a three-reel lottery that picks the level to play and then loads the game scene. Update
 * moves each reel's images down a ladder of thirteen stops, starting the reels 0.3 s apart.
 * DrawFun picks a random image for each reel, maps the triple to a level, speeds the reels up and
 * then lets them stop one after another. Once all three have stopped, Update waits 2 s, stores the
 * level and loads the scene. AddIns builds the reel items once the asset load has been reported
 * through loadCompled.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BDFramework;
using BDFramework.Core;
using System.Collections.Concurrent;
using System.Linq;
using System;
using FightGame;
using BDFramework.Mgr;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.Impl;

public class choujiang : MonoBehaviour {
    public class Results {
        List<Result> m_Result = new List<Result>();
    }
    /// <summary>
    /// Index of the image each reel stops on, 0 to 11, as drawn by DrawFun.
    /// </summary>
    public class Result {
        public int Fir;
        public int Sec;
        public int third;
    }
    public Button DrowBtn;
    public Image[] ArardImgArr1;
    public Image[] ArardImgArr2;
    public Image[] ArardImgArr3;

    public GameObject[] LightArr1;
    public GameObject[] LightArr2;

    /// <summary>
    /// Progress of each image in stops; image i starts at stop i, so the images stay one stop
    /// apart.
    /// </summary>
    float[] progress1 = new float[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
    float[] progress2 = new float[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
    float[] progress3 = new float[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };

    public float AniMoveSpeed;
    /// <summary>
    /// Stop positions run from 1800 up to 1800 down, 300 apart; at AniMoveSpeed 2 an image travels
    /// 600 units per second.
    /// </summary>
    private Vector3[] AniPosV3_1 = new Vector3[13] {Vector3.up*1800,Vector3.up*1500,Vector3.up*1200,Vector3.up*900,Vector3.up*600,Vector3.up*300,
    Vector3.zero,Vector3.down*300,Vector3.down*600,Vector3.down*900,Vector3.down*1200,Vector3.down*1500,Vector3.down*1800};
    private Vector3[] AniPosV3_2 = new Vector3[13] {Vector3.up*1800,Vector3.up*1500,Vector3.up*1200,Vector3.up*900,Vector3.up*600,Vector3.up*300,
    Vector3.zero,Vector3.down*300,Vector3.down*600,Vector3.down*900,Vector3.down*1200,Vector3.down*1500,Vector3.down*1800};
    private Vector3[] AniPosV3_3 = new Vector3[13] {Vector3.up*1800,Vector3.up*1500,Vector3.up*1200,Vector3.up*900,Vector3.up*600,Vector3.up*300,
    Vector3.zero,Vector3.down*300,Vector3.down*600,Vector3.down*900,Vector3.down*1200,Vector3.down*1500,Vector3.down*1800};
    private bool isAutoStop = false;
    private bool isStopUpdatePos = false;
    public bool Isfir = false;
    public bool IsSec = false;
    public bool IsThird = false;
    public bool IsStart = false;
    public bool IsFirstShowBol = false;
    public bool IsStop2 = false;
    public bool IsStop3 = false;
    /// <summary>
    /// Set once assets are loaded, so a later RefreshUI rebuilds the reel items.
    /// </summary>
    bool IsSecOpen = false;
    public GameObject StartPos;
    public GameObject Item;
    public GameObject Items;
    public List<GameObject> InsList;
    public GameObject CloseBtn;
    int level;
    public float tempTime = 0;
    float CloseTime = 0;
    float DrumTime1 = 0;
    Result result;

    public float CurLockTime { get; private set; }
    public float LastLockTime { get; private set; }
    public float LockDua { get; private set; }
    private GameObject Gb;
    private RectTransform rtf;

    private InsMove Fang;
    private FightGame.VelsaRia.saidaoitem sdm;
    public FightGame.SceneLoad LoadHelp;
    /// <summary>
    /// Static delegate pointing at loadAssetCompled of the instance that last ran Awake.
    /// </summary>
    public static FightGame.AssetLoadCompled loadCompled;
    void Awake() {
        Init();
		loadCompled = loadAssetCompled;
    }

    void OnEnable() {
        RefreshUI();
    }

    void OnDisable() {
        // Destroys the items built by AddIns and stops the coroutines, which also ends the Light
        // loop and any AddIns still running.
        for (int i = 0; i < InsList.Count; i++) {
            Destroy(InsList[i].gameObject);
        }
        InsList.Clear();
        StopAllCoroutines();
    }
    void Start() {

    }

    public void Init() {
        IsFirstShowBol = true;
    }

    public void RefreshUI() {
        // Resets the draw flags and timers for a fresh session; the stored level stays 1 until a
        // draw finishes.
        InsList = new List<GameObject>();
        Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerLevelOpenGame = 1;
        isAutoStop = false;
        isStopUpdatePos = false;
        result = new Result();
        Isfir = false;
        IsSec = false;
        IsThird = false;
        IsStop2 = false;
        IsStop3 = false;
        AniMoveSpeed = 2;
        level = 1;
        tempTime = 0;
        CloseTime = 0;
        DrumTime1 = 0;
        CloseBtn.SetActive(false);

        for (int i = 0; i < LightArr1.Length; i++) {
            LightArr1[i].SetActive(true);
        }
        for (int i = 0; i < LightArr2.Length; i++) {
            LightArr2[i].SetActive(true);
        }
        if (IsSecOpen) {
            StartCoroutine(AddIns());
        }


        StartCoroutine(Light());
    }

    // Update is called once per frame
    void Update() {
        // Both timers restart in RefreshUI: CloseTime shows the close button after 5 s, and
        // DrumTime1 staggers the reel starts.
        CloseTime += Time.deltaTime;
        DrumTime1 += Time.deltaTime;
        if (CloseTime >= 5) {
            CloseBtn.SetActive(true);
        }

        // Clears a UI click lock, such as the one VictoryPanel.Close sets, once it has lasted
        // longer than LockDua.
        if (GameState.m_ClickUI == ClickUI.CLICK) {
            CurLockTime += Time.deltaTime;
            if (CurLockTime - LastLockTime > LockDua) {
                LastLockTime = CurLockTime = 0;
                GameState.m_ClickUI = ClickUI.NONE;
            }
        }
        // All three reels have stopped, so they are frozen and, after 2 s, the level is stored and
        // the game scene loads.
        if (Isfir && IsSec && IsThird) {
            tempTime += Time.deltaTime;
            if (tempTime >= 2) {
                tempTime = 0;
                Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerLevelOpenGame = level;
                Debug.Log("进入游戏流程");
				var mapName = RandomMap.GetRandomMap();
				// The random map name is replaced, so Game_01 is always loaded.
				mapName = "Game_01";

                Scenee.I.CurStageSceneName = mapName;

                UnityEngine.SceneManagement.SceneManager.LoadScene(mapName);
                gameObject.SetActive(false);
            }
            isStopUpdatePos = true;
        }


        if (isStopUpdatePos) {
            return;
        }
        // Progress grows by speed times frame time, so at speed 10 an image passes ten stops per
        // second.
        float needMove = Time.deltaTime * AniMoveSpeed;
        if (!Isfir && DrumTime1 >= 0.3f) {
            for (int i = 0; i < ArardImgArr1.Length; i++) {
                progress1[i] += needMove;
                ArardImgArr1[i].transform.localPosition = MovePosition1(i);
            }
        }

        if (!IsSec && DrumTime1 >= 0.6f) {
            for (int i = 0; i < ArardImgArr2.Length; i++) {
                progress2[i] += needMove;
                ArardImgArr2[i].transform.localPosition = MovePosition2(i);
            }
        }

        if (!IsThird && DrumTime1 >= 0.9f) {
            for (int i = 0; i < ArardImgArr3.Length; i++) {
                progress3[i] += needMove;
                ArardImgArr3[i].transform.localPosition = MovePosition3(i);
            }
        }
    }

    /// <summary>
    /// Flashes the two light sets in turn every 0.1 s and restarts itself, running until OnDisable
    /// stops all coroutines.
    /// </summary>
    IEnumerator Light() {
        for (int i = 0; i < LightArr1.Length; i++) {
            LightArr1[i].SetActive(false);
        }
        for (int i = 0; i < LightArr2.Length; i++) {
            LightArr2[i].SetActive(true);
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < LightArr2.Length; i++) {
            LightArr1[i].SetActive(true);
        }

        for (int i = 0; i < LightArr2.Length; i++) {
            LightArr2[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Light());
    }

    Vector3 MovePosition1(int i) {
        // Wraps at stop 12: progress 12.03 gives n = 12, is cut back to 0.03, and the image jumps
        // to the top stop. Otherwise it lerps between stops, so 6.5 lands halfway from 0 to 300
        // down.
        int n = Mathf.FloorToInt(progress1[i]);
        if (n > AniPosV3_1.Length - 2) {
            progress1[i] -= n;
            n = 0;
            // The reel stops on the frame its drawn image wraps, but only after SetMoveSpeed has
            // set isAutoStop. Stopping also lets reel 2 stop.
            if (i == result.Fir && isAutoStop) {
                Isfir = true;
                IsStop2 = false;
            }

            return AniPosV3_1[n];
        }
        else {
            return Vector3.Lerp(AniPosV3_1[n], AniPosV3_1[n + 1], (progress1[i] - n));
        }
    }

    Vector3 MovePosition2(int i) {
        int n = Mathf.FloorToInt(progress2[i]);
        if (n > AniPosV3_2.Length - 2) {
            progress2[i] -= n;
            n = 0;
            // IsStop2 stays true until reel 1 stops, so the reels halt in the order 1, 2, 3.
            if (i == result.Sec && isAutoStop && !IsStop2) {
                IsSec = true;
                IsStop3 = false;
            }
            return AniPosV3_2[n];
        }
        else {
            return Vector3.Lerp(AniPosV3_2[n], AniPosV3_2[n + 1], (progress2[i] - n));
        }
    }

    Vector3 MovePosition3(int i) {
        int n = Mathf.FloorToInt(progress3[i]);
        if (n > AniPosV3_3.Length - 2) {
            progress3[i] -= n;
            n = 0;
            if (i == result.third && isAutoStop && !IsStop3) {
                IsThird = true;
            }
            return AniPosV3_3[n];
        }
        else {
            return Vector3.Lerp(AniPosV3_3[n], AniPosV3_3[n + 1], (progress3[i] - n));
        }
    }

    IEnumerator AddIns() {
        // Builds items for TbSaiDao ids 1 to 12, one per second, each sized and given its enemy
        // icon frames by MonInnt.
        for (int i = 1; i < 13; i++) {
            var obj = Instantiate(Item,Items.transform);
            var config = Config.I.GameTables.TbSaiDao.DataList.Where(x => x.Id == i).FirstOrDefault();
            Debug.Log("Prefabname" + config.Prefabname);
            
            List<FightGame.EnemySprite> animation =
            LoadHelp.EnemyIcons.EnemyIcons[config.Prefabname];
            var CC = new object[] {
                obj,
                config,
                animation
            };
            MonInnt(CC);
            obj.SetActive(true);
            InsList.Add(obj);
            yield return new WaitForSeconds(1f);
        }
    }

    public void DrawFun() {
       
        isAutoStop = false;
        isStopUpdatePos = false;
        Isfir = false;
        IsSec = false;
        IsThird = false;
        // Keeps reels 2 and 3 from stopping until the reel before each one has stopped.
        IsStop2 = true;
        IsStop3 = true;
        // Reels run at speed 10 for 1 s and at 4 for 1 s before isAutoStop lets them stop.
        StartCoroutine(SetMoveSpeed(1f));
        // Range with int bounds excludes 12, so each index is 0 to 11.
        result.Fir = UnityEngine.Random.Range(0, 12);
        result.Sec = UnityEngine.Random.Range(0, 12);
        result.third = UnityEngine.Random.Range(0, 12);
        PlayerLevel();
        Sound.I.PlaySound("lottery(5s)");
    }

    /// <summary>
    /// Leaves at once with the current level, which is 1 unless a draw has mapped another, and does
    /// the same scene load as Update.
    /// </summary>
    public void Close() {
        Archive.I.GetArchive<PlayerArchive>().m_PlayerData.PlayerLevelOpenGame = level;
        Debug.Log("进入游戏流程");
        var mapName = RandomMap.GetRandomMap();
        mapName = "Game_01";
        Scenee.I.CurStageSceneName = mapName;
        UnityEngine.SceneManagement.SceneManager.LoadScene(mapName);
        gameObject.SetActive(false);
        Sound.I.PlaySound("click");
    }

    public void PlayerLevel() {
        // Only these twelve triples choose levels 1 to 12; any other draw gives level 1, the same
        // as the first triple.
        if (result.Fir == 8 && result.Sec == 10 && result.third == 10)//A1
        {
            level = 1;
        }
        else if (result.Fir == 1 && result.Sec == 7 && result.third == 7)//B1
        {
            level = 2;
        }
        else if (result.Fir == 2 && result.Sec == 4 && result.third == 1)//G1
        {
            level = 3;
        }
        else if (result.Fir == 9 && result.Sec == 3 && result.third == 11)//A2
        {
            level = 4;
        }
        else if (result.Fir == 3 && result.Sec == 1 && result.third == 4)//G2
        {
            level = 5;
        }
        else if (result.Fir == 10 && result.Sec == 11 && result.third == 3)//H1
        {
            level = 6;
        }
        else if (result.Fir == 4 && result.Sec == 8 && result.third == 5)//I1
        {
            level = 7;
        }
        else if (result.Fir == 7 && result.Sec == 9 && result.third == 2)//I2
        {
            level = 8;
        }
        else if (result.Fir == 11 && result.Sec == 6 && result.third == 0)//C1
        {
            level = 9;
        }
        else if (result.Fir == 6 && result.Sec == 2 && result.third == 9)//B2
        {
            level = 10;
        }
        else if (result.Fir == 5 && result.Sec == 5 && result.third == 8)//H2
        {
            level = 11;
        }
        else if (result.Fir == 0 && result.Sec == 0 && result.third == 6)//C2
        {
            level = 12;
        }
        else {
            level = 1;
        }

    }
    IEnumerator SetMoveSpeed(float time) {

        AniMoveSpeed = 10;
        yield return new WaitForSeconds(time);
        AniMoveSpeed = 4;
        yield return new WaitForSeconds(time);
        isAutoStop = true;

    }

    /// <summary>
    /// Expects args as the item GameObject, its saidaoitem config and its EnemySprite list, in that
    /// order; the fields set here are overwritten on each call.
    /// </summary>
    public void MonInnt(params object[] args) {
        Gb = (GameObject)args[0];
        rtf = Gb.GetComponent<RectTransform>();
        sdm = (FightGame.VelsaRia.saidaoitem)args[1];
        Fang = Gb.GetComponent<InsMove>();
        Fang.Animations = (List<EnemySprite>)args[2];
        // Size is the configured height times five, with width from Imagefactor, then capped at
        // 170 high with the ratio kept: height 40 and factor 0.5 give 100 by 200, capped to 85 by
        // 170.
        Vector2 size = new Vector2(sdm.Height * sdm.Imagefactor, sdm.Height);
        size.x *= 5;
        size.y *= 5;
        if (size.y > 170) {
            size.y = 170;
            size.x = size.y * sdm.Imagefactor;
        }
        rtf.sizeDelta = size;
        Fang.Icon.sizeDelta = size;
    }

	public void loadAssetCompled()
	{
		BDLog.Log(BDLog.Tag_Battle,"UI抽奖资源加载完成");
        // AddIns starts here at once, and IsSecOpen makes later RefreshUI calls start it again.
        StartCoroutine(AddIns());
        IsSecOpen = true;
	}
}
