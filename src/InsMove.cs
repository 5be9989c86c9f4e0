/*
 * Moves a UI element in a loop along the line from StartPos to OverPos and cycles its icon through
 * the Animations sprites. ReFreshUI runs on every enable: it caches both anchored positions and
 * the unit direction, puts the element at the start and resets the frame counters. Update then
 * moves it along dir each frame, snaps it back to A once it is within 5 units of B, and advances
 * the sprite every Dongzuo frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InsMove : MonoBehaviour
{
    public GameObject StartPos;
    public GameObject OverPos;
    public Vector2 A;
    public Vector2 B;
    public Vector2 dir;
    private float Distance;

    private bool IsFirstShowBol;

    [HideInInspector]
    public List<FightGame.EnemySprite> Animations;

    private int Dongzuo = 6;
    private int CurIndex = -1;

    private bool StartPlayDongzuo;
    private int CurDongzuoFrame;
    private int LastDongzuoFrame;

    private Image mIcon;

    [HideInInspector]
    public FightGame.AI.BaseAI mData;
    [HideInInspector]
    public FightGame.AI.PropAI mProp;
    [HideInInspector]
    public CircleCollider2D mCollider;

    public RectTransform Att;
    public RectTransform Up;
    public RectTransform Dead;
    public RectTransform AddLife;
    public RectTransform Icon;
    private void OnEnable()
    {
                ReFreshUI();
    }
    // Use this for initialization
    void Start ()
    {
        
	}

    // Update is called once per frame
    void Update()
    {

        Distance = Vector2.Distance(B, gameObject.GetComponent<RectTransform>().anchoredPosition);
        Debug.Log("Distance" + Distance);
        transform.GetComponent<RectTransform>().Translate(dir * 1.2f * Time.deltaTime);
        // Snapping within 5 units, rather than at exact equality, is needed because frame steps
        // rarely land exactly on B.
        if (Distance < 5)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = A;
        }
        if (StartPlayDongzuo)
        {
            if (Animations != null)
            {
                CurDongzuoFrame++;
                // Counted in frames, not seconds: with Dongzuo 6, the sprite changes every sixth
                // frame. CurIndex starts at -1, so the first change shows sprite 0, and it wraps
                // after the last one.
                if (CurDongzuoFrame - LastDongzuoFrame >= Dongzuo)
                {
                    CurDongzuoFrame = 0;
                    CurIndex++;
                    if (CurIndex > Animations.Count - 1)
                    {
                        CurIndex = 0;
                    }
                    mIcon.sprite = Animations[CurIndex].sprite;
                }
            }
        }
      }

    public void ReFreshUI()
    {
        A = StartPos.GetComponent<RectTransform>().anchoredPosition;
        B = OverPos.GetComponent<RectTransform>().anchoredPosition;
        dir = (B-A).normalized;
        
        gameObject.GetComponent<RectTransform>().anchoredPosition = A;
        StartPlayDongzuo = true;
        CurDongzuoFrame = 0;
        LastDongzuoFrame = 0;
        Dongzuo = 6;
        CurIndex = -1;

        mCollider = gameObject.GetComponent<CircleCollider2D>();

        mIcon = Icon.GetComponent<Image>();
    }
}
