using System.Collections;
using DG.Tweening;
using FightGame;
using UnityEngine;

/// <summary>
/// Swings the hand between tag1 and tag2 while the panel is shown; time scale is set back to 1 only
/// on Close.
/// </summary>
public class Pause : MonoBehaviour {
    public GameObject tag2;
    public GameObject tag1;
    public GameObject Hand;

    void OnEnable() {
        StartCoroutine(MoveRight());
    }

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Each leg tweens for 1.5 s of real time, so it runs while time scale is 0, and then starts the
    /// opposite leg; the loop runs until the object is disabled and its coroutines stop.
    /// </summary>
    IEnumerator MoveRight() {
        Vector3 tagPos = tag2.GetComponent<RectTransform>().anchoredPosition3D;
        Hand.GetComponent<RectTransform>().DOAnchorPos3D(tagPos, 1.5f).SetEase(Ease.Linear).SetUpdate(true);
        yield return new WaitForSecondsRealtime(1.5f);
        StartCoroutine(MoveLeft());
    }

    IEnumerator MoveLeft() {
        Vector3 tagPos = tag1.GetComponent<RectTransform>().anchoredPosition3D;
        Hand.GetComponent<RectTransform>().DOAnchorPos3D(tagPos, 1.5f).SetEase(Ease.Linear).SetUpdate(true);
        yield return new WaitForSecondsRealtime(1.5f);
        StartCoroutine(MoveRight());
    }

    /// <summary>
    /// Hides the panel, restores normal time and clears the pause flag.
    /// </summary>
    public void Close() {
        gameObject.SetActive(false);
        Time.timeScale = 1;
        Gameing.IsPause = false;
    }

}
