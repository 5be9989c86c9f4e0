/*
 * Moves a collectible prop square across a lane while the game is in START_GAME and removes it at
 * the far end. Init reads its setup from a positional argument array. It draws one of four prop
 * types, which picks the icon sprite and BuffTime, and draws a travel direction. It then sizes the
 * square and its child rects to 12 by 12, places it at the start and adds a trigger collider on
 * the "prop" layer. After that, Update moves it each frame and calls CheckIsOut. CheckIsOut's
 * DestroySelf unregisters the prop from StageAIMgr and then destroys the GameObject. Until Init
 * sets a non-zero StartPoint, Update does nothing.
 */
using BDFramework.Asset;
using DG.Tweening;
using FightGame.VelsaRia;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace FightGame.AI
{
    public class PropAI : BaseAI
    {
        private GameObject Gb;
        private EnemyAI ei;
        private saidaoitem sdm;
        private RectTransform rtf;
        /// <summary>
        /// Lane record passed as args[1]; depending on the drawn direction it gives the prop either
        /// its StartPoint or its EndPoint as the starting position.
        /// </summary>
        private SaidaoEx ex;
        /// <summary>
        /// Lane record passed as args[5]; it supplies the finishing position, its EndPoint or
        /// StartPoint, opposite to whatever ex supplied.
        /// </summary>
        private SaidaoEx dx;
        private CircleCollider2D Collier;
        private TestFangkuai Fang;
        /// <summary>
        /// Anchored position where the prop appears; a zero value is what Update treats as "not yet
        /// initialised".
        /// </summary>
        private Vector3 StartPoint;
        private Vector3 EndPoint;
        /// <summary>
        /// True when the random draw is 1: the prop then runs from ex.StartPoint to dx.EndPoint
        /// with its icon mirrored.
        /// </summary>
        private bool MoveDir;
        /// <summary>
        /// Units per second, copied from the lane row's Speed and scaled by Time.deltaTime each
        /// frame.
        /// </summary>
        private float speed;
        /// <summary>
        /// Unit vector from StartPoint to EndPoint, used both for movement and for the end-of-lane
        /// projection.
        /// </summary>
        private Vector3 MoveDirection;
        /// <summary>
        /// Set from args[6]; StageAIMgr spawns props in pairs, one with true and one with false.
        /// </summary>
        [HideInInspector]
        public bool NeedADs;
        /// <summary>
        /// -1 for ReLife and ZhaDan, 20 for DoubleScore, 10 for ToHightLevel; it stays 0 if the
        /// drawn value matches none of the four cases.
        /// </summary>
        public float BuffTime = 0f;
        public BDFramework.PropType mPropType;

        private void Update()
        {
            if(GameState.State == GameEnum.START_GAME)
            {
                if(StartPoint.Equals(Vector3.zero))
                {
                    return;
                }

                // rtf is only assigned in Init, so this also keeps an uninitialised prop still.
                if (null != rtf)
                {
                    // Example: speed 50 at a 0.02 s frame moves the square 1 unit along
                    // MoveDirection.
                    rtf.Translate(MoveDirection * speed * Time.deltaTime);
                    CheckIsOut();
                }
            }

        }
        public override void BeAttack(BaseAI aI)
        {
        }

        public override void Dead()
        {
        }

        /// <summary>
        /// Reads indices 1, 2, 3, 5 and 6 only. StageAIMgr.InsPropAI passes (id, lane, GameObject,
        /// table row, icons, second lane, ads flag) in that order. A shorter array throws
        /// IndexOutOfRangeException and a wrongly typed entry throws InvalidCastException.
        /// </summary>
        public override void Init(params object[] args)
        {
            Gb = (GameObject)args[2];
            sdm = (saidaoitem)args[3];
            ex = (SaidaoEx)args[1];
            dx = (SaidaoEx)args[5];
            NeedADs = (bool)args[6];

            // TestFangkuai and RectTransform must sit on the same object; Fang is used for the
            // icon before anything else checks it.
            Fang = GetComponent<TestFangkuai>();
            rtf = GetComponent<RectTransform>();

            m_AIType = AIType.Prop;
            // The integer overload of Random.Range excludes the upper bound, so the cast receives
            // 0, 1, 2 or 3.
            mPropType =(BDFramework.PropType)Random.Range (0, 4);
            BDFramework.Asset.SpriteAsset sa = BDFramework.Assett.I.GetAsset<SpriteAsset>("SpriteAsset");

            switch (mPropType)
            {
                case BDFramework.PropType.ReLife:
                    BuffTime = -1;
                    
                    // If no sprite entry carries this name, FirstOrDefault yields null and reading
                    // SpriteOb throws. Each prop instantiates its own copy of the sprite.
                    var tx = Object.Instantiate<Sprite>(sa.m_Assets.Where(x => x.m_SpriteName.Equals("mogu")).FirstOrDefault().SpriteOb);
                    Image m = Fang.Icon.GetComponent<Image>();
                    m.sprite = tx;
                    break;
                case BDFramework.PropType.DoubleScore:
                    BuffTime = 20;
                    var tx1 = Object.Instantiate<Sprite>(sa.m_Assets.Where(x => x.m_SpriteName.Equals("shuangbei")).FirstOrDefault().SpriteOb);
                    Image m1 = Fang.Icon.GetComponent<Image>();
                    m1.sprite = tx1;
                    break;
                    case BDFramework.PropType.ZhaDan:
                    BuffTime = -1;
                    var tx2 = Object.Instantiate<Sprite>(sa.m_Assets.Where(x => x.m_SpriteName.Equals("zadan")).FirstOrDefault().SpriteOb);
                    Image m2 = Fang.Icon.GetComponent<Image>();
                    m2.sprite = tx2;
                    break;
                case BDFramework.PropType.ToHightLevel:
                    BuffTime = 10;
                    var tx3 = Object.Instantiate<Sprite>(sa.m_Assets.Where(x => x.m_SpriteName.Equals("yaowan")).FirstOrDefault().SpriteOb);
                    Image m3 = Fang.Icon.GetComponent<Image>();
                    m3.sprite = tx3;
                    break;
                default:
                    break;
            }

            // Yields 0 or 1 with equal chance.
            var isleft = Random.Range(0, 2);
            MoveDir = isleft == 1 ? true : false;
            // A 180 degree turn about Y mirrors the icon horizontally so it faces the travel
            // direction.
            Fang.Icon.localRotation = isleft == 1 ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
            if(MoveDir)
            {
                StartPoint = ex.StartPoint;
                EndPoint = dx.EndPoint;
                // Example: start (0,0,0) and end (100,0,0) give (1,0,0).
                MoveDirection = (EndPoint - StartPoint).normalized;
            }
            else
            {
                StartPoint = ex.EndPoint;
                EndPoint = dx.StartPoint;
                MoveDirection = (EndPoint - StartPoint).normalized;
            }

            m_AIType = AIType.Prop;
            // Every prop is a fixed 12 by 12 regardless of the lane row.
            var rect = new Vector2(12, 12);
            rtf.sizeDelta = rect;

            // The same 12 by 12 size is applied to every child rect so overlays line up with the
            // icon.
            Fang.Att.sizeDelta = rect;
            Fang.Up.sizeDelta = rect;
            Fang.Dead.sizeDelta = rect;
            Fang.AddLife.sizeDelta = rect;
            Fang.Icon.sizeDelta = rect;

            // Placing the square here also makes StartPoint the position that CheckIsOut measures
            // progress from.
            rtf.anchoredPosition3D = StartPoint;
            Life = 1;
            speed = sdm.Speed;
            Exp = 1;

            Collier = this.gameObject.AddComponent<CircleCollider2D>();
            // 12 / 2.8 gives a radius of about 4.29, a little inside the square's half width of 6.
            // Trigger mode reports overlaps without a physical push.
            Collier.radius = rect.x / 2.8f;
            Collier.isTrigger = true;

            // mProp is assigned before Fang.Init runs, so Init can already see the owning prop.
            Fang.mProp = this;
            Fang.Init(this);
            this.gameObject.layer = LayerMask.NameToLayer("prop");
        }

        public override void Move(Vector3 direction)
        {

        }

        public override void Spown(Vector3 startpoint, Vector3 endpoint)
        {
        }

        /// <summary>
        /// The dot product is the distance still to travel along MoveDirection. Example with the
        /// end at x=100 and direction (1,0,0): at x=99.8 it is 0.2 and the prop is removed; at
        /// x=101 it is -1, which also removes it.
        /// </summary>
        private void CheckIsOut()
        {
            // Removed when within 0.3 of the end point or past it, so a large speed or frame
            // time cannot carry it beyond.
            if (Vector3.Dot(EndPoint - rtf.anchoredPosition3D, MoveDirection) < 0.3f)
            {
                DestroySelf();
            }
        }

        bool IsOut = false;
        /// <summary>
        /// Unregisters the prop from StageAIMgr's active list first, so the manager never keeps a
        /// reference to an object Unity has destroyed; Destroy itself only takes effect at the end
        /// of the frame.
        /// </summary>
        public void DestroySelf()
        {
            StageAIMgr.I.DesOb(this);
            Destroy(this.gameObject);
        }
        
        

    }
}
