/*
 * Plays a two-step size pop each time the object is enabled. Awake caches a base size and two
 * target scales from the TbUIParam config table, then OnEnable runs ScaleBig and ScaleSmall in
 * sequence, each tween timed by a config duration.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using BDFramework;

public class Scale : MonoBehaviour {
    private float width1;
    private float widthScale1;
    private float widthScale2;

    private float height1;
    private float heightScale1;
    private float heightScale2;
    /// <summary>
    /// Reads the table values once; only the two durations are read again on each run.
    /// </summary>
    void Awake() {
        width1 = Config.I.GameTables.TbUIParam.Width1;
        widthScale1 = Config.I.GameTables.TbUIParam.WidthScale1;
        widthScale2 = Config.I.GameTables.TbUIParam.WidthScale2;
        height1 = Config.I.GameTables.TbUIParam.Height1;
        heightScale1 = Config.I.GameTables.TbUIParam.HeightScale1;
        heightScale2 = Config.I.GameTables.TbUIParam.HeightScale2;
    }
    void OnEnable() {
        StartCoroutine(ScaleProcess());
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    IEnumerator ScaleProcess() {
        yield return StartCoroutine(ScaleBig());
        yield return StartCoroutine(ScaleSmall());

    }

    IEnumerator ScaleBig() {
        yield return new WaitForSeconds(0f);
        // The size is reset before the first tween, so both scale steps act on the same base size.
        GetComponent<RectTransform>().sizeDelta = new Vector2(width1, height1);
        transform.DOScale(new Vector3(widthScale1, heightScale1, 1), Config.I.GameTables.TbUIParam.BoomFly);
        // Waiting the tween's own duration makes the shrink start only after the grow has ended.
        yield return new WaitForSeconds(Config.I.GameTables.TbUIParam.BoomFly);
    }
    IEnumerator ScaleSmall() {
        yield return new WaitForSeconds(0f);
        transform.DOScale(new Vector3(widthScale2, heightScale2, 1), Config.I.GameTables.TbUIParam.FlyToPlayer);
        yield return new WaitForSeconds(Config.I.GameTables.TbUIParam.FlyToPlayer);
    }
}
