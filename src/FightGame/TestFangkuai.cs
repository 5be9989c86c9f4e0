/*
 * Renders a creature for an enemy, prop or player AI: sprite animation, level label, life bar and
 * effects for the BaseAI in mData. It also turns trigger contacts from the "Character" layer into
 * StageAIMgr calls. Init chooses which widgets show from the AI type and sizes the label and bars
 * from Icon. Update then steps through Animations every six rendered frames while START_GAME.
 * UpLevel swaps sprites and sizes for a new player tier, and BeKill hides the icon and plays a
 * death effect lasting the same 1.5 seconds that the AIs wait before destroying themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FightGame.AI;

namespace FightGame
{
	public class TestFangkuai : MonoBehaviour
	{
		public RectTransform Center;

		public Image LifeIcon;
		public RectTransform lifetf;
		public RectTransform Sectf;
		public RectTransform LvTexttf;
		public Text LvText;

		public Transform Effect_Dead;
		public Transform Effect_Upgrade;

		public RectTransform Att;
		public RectTransform Up;
		public RectTransform Dead;
		public RectTransform AddLife;
		public RectTransform Icon;
		[HideInInspector]
		public List<EnemySprite> Animations;

		public int EnemyLayer = 0;
		public int PlayerLayer = 0;

		private Image mIcon;
		[HideInInspector]
		public BaseAI mData;
		[HideInInspector]
		public PropAI mProp;
		[HideInInspector]
		public CircleCollider2D mCollider;


		private void Awake()
        {
			mCollider = GetComponent<CircleCollider2D>();
			// Icon must carry an Image, because every sprite change goes through mIcon.
			mIcon = Icon.GetComponent<Image>();
		}

		void Start()
		{

		}

		/// <summary>
		/// The animation counts rendered frames, not time, so its speed follows the frame rate; at
		/// 60 fps it shows 10 sprites per second.
		/// </summary>
		int Dongzuo = 6;
		int CurIndex = -1;
		bool StartPlayDongzuo;
		int CurDongzuoFrame = 0;
		int LastDongzuoFrame = 0;


		void Update()
		{
			if (GameState.State == GameEnum.START_GAME && StartPlayDongzuo)
			{
				if (null != Animations)
				{
					// mData must be set before the animation runs; the AIs assign it just before
					// calling Init.
					if (mData.m_AIType == AIType.Prop)
						return;
					CurDongzuoFrame++;
					if (CurDongzuoFrame - LastDongzuoFrame >= Dongzuo)
					{
						CurDongzuoFrame = 0;
						// CurIndex starts at -1, so the first step shows sprite 0 and the index
						// wraps after the last sprite.
						CurIndex++;
						if (CurIndex > Animations.Count - 1)
						{
							CurIndex = 0;
						}
						mIcon.sprite = Animations[CurIndex].sprite;
						if (mData.m_AIType == AIType.Enemy)
						{
							// Enemy facing is recomputed from the world x on each sprite step:
							// mirrored when x > 0.
							Icon.localRotation = Icon.position.x > 0 ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
							LvTexttf.localRotation = Icon.position.x > 0 ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;
						}

					}
				}

			}
		}

		public void Init(BaseAI aI)
		{
			if(aI.m_AIType == AIType.Enemy)
            {
				lifetf.gameObject.SetActive(false);
				Sectf.gameObject.SetActive(false);
				LifeIcon.gameObject.SetActive(false);
				LvText.text = string.Format("Level {0}", aI.AIId);//等级
				var size = Icon.sizeDelta;
				// The label width is fixed at 174, and heights of 16 or less are doubled; the font
				// is half the height. For example, height 12 becomes 24 with font 12, and height
				// 40 keeps font 20.
				size.x = 174;
				if(size.y <= 16)
                {
					size.y += size.y;
					LvTexttf.sizeDelta = size;
					LvText.fontSize = Mathf.FloorToInt(size.y / 2);

				}else
                {
					LvTexttf.sizeDelta = size;
					LvText.fontSize = Mathf.FloorToInt(size.y / 2);

				}
			}else if(aI.m_AIType == AIType.Prop)
            {
				lifetf.gameObject.SetActive(false);
				Sectf.gameObject.SetActive(false);
				LifeIcon.gameObject.SetActive(false);
				LvText.gameObject.SetActive(false);
				LifeIcon.gameObject.SetActive(false);

			}
			else
            {
				var size = Icon.sizeDelta;
				// The life bar matches the icon width with height width/10.28, for example 120
				// wide gives about 11.67 high, and sits 6 units above the top edge.
				lifetf.sizeDelta = new Vector2(size.x, size.x / 10.28f);
				lifetf.anchoredPosition = new Vector2(0, size.y / 2 + 6);

				LifeIcon.fillAmount = 1;


				// Sectf is 22 units wider than the icon and half its height, centred half a height
				// below the icon's centre.
				Sectf.sizeDelta = new Vector2(size.x + 22, size.y / 2);
				Sectf.anchoredPosition = new Vector2(0, -(size.y / 2));

				LvText.text = string.Format("Level {0}", aI.AIId);//等级
				var size2 = Icon.sizeDelta;
				size2.x = 174;
				if (size2.y <= 16)
				{
					size2.y += size2.y;
					LvTexttf.sizeDelta = size2;
					LvText.fontSize = Mathf.FloorToInt(size2.y / 2);

				}
				else
				{
					LvTexttf.sizeDelta = size2;
					LvText.fontSize = Mathf.FloorToInt(size2.y / 2);

				}
			}


			CurIndex = -1;
			StartPlayDongzuo = true;
			Att.gameObject.SetActive(false);
			Up.gameObject.SetActive(false);
			Dead.gameObject.SetActive(false);
			AddLife.gameObject.SetActive(false);
			Icon.gameObject.SetActive(true);
		}

		public void UpLevel(PlayerAI ai, List<EnemySprite> newh, Vector2 size,int lv)
        {
			BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "~~~~~~" + lv.ToString());

			StartPlayDongzuo = false;
			Att.sizeDelta = size;
			Up.sizeDelta = size;
			Dead.sizeDelta = size;
			AddLife.sizeDelta = size;
			Icon.sizeDelta = size;
			Animations = newh;

			CurIndex = -1;

			var iconsize = Icon.sizeDelta;
			lifetf.sizeDelta = new Vector2(iconsize.x, iconsize.x / 10.28f);
			lifetf.anchoredPosition = new Vector2(0, iconsize.y / 2 + 6);

			Sectf.sizeDelta = new Vector2(iconsize.x + 22, iconsize.y / 2);
			Sectf.anchoredPosition = new Vector2(0, -(iconsize.y / 2));


			LvText.text = string.Format("Level {0}", lv);//等级
			var size2 = Icon.sizeDelta;
			size2.x = 174;
			if (size2.y <= 16)
			{
				size2.y += size2.y;
				LvTexttf.sizeDelta = size2;
				LvText.fontSize = Mathf.FloorToInt(size2.y / 2);

			}
			else
			{
				LvTexttf.sizeDelta = size2;
				LvText.fontSize = Mathf.FloorToInt(size2.y / 2);

			}

			// The bar fill follows Life in thirds; a Life outside 0–3 leaves the fill unchanged.
			switch (mData.Life)
			{
				case 3:
					LifeIcon.fillAmount = 1;
					break;

				case 2:
					LifeIcon.fillAmount = 0.66f;
					break;

				case 1:
					LifeIcon.fillAmount = 0.33f;
					break;

				case 0:
					LifeIcon.fillAmount = 0;
					break;
			}

			StartPlayDongzuo = true;
			// The upgrade effect is scaled by the icon height on both x and y.
			Effect_Upgrade.transform.localScale = new Vector3(iconsize.y, iconsize.y, 1);

			StartCoroutine(StartPlayUpgrade());
		}

		IEnumerator StartPlayUpgrade()
		{
			Effect_Upgrade.gameObject.SetActive(true);

			yield return new WaitForSeconds(1.5f);

			Effect_Upgrade.gameObject.SetActive(false);

		}

		public void BeKill()
        {
			Effect_Dead.transform.localScale = new Vector3(Icon.sizeDelta.y, Icon.sizeDelta.y, 1);
			StartPlayDongzuo = false;
			Icon.gameObject.SetActive(false);
			StartCoroutine(StartPlayDead());
		}

        IEnumerator StartPlayDead()
        {
            Effect_Dead.gameObject.SetActive(true);

            yield return new WaitForSeconds(1.5f);

            Effect_Dead.gameObject.SetActive(false);

        }

        /// <summary>
        /// num is not read; the fill comes from mData.Life, so callers must update Life first.
        /// </summary>
        public void ReduceLife(int num)
		{
			switch (mData.Life)
			{
				case 3:
					LifeIcon.fillAmount = 1;
					break;

				case 2:
					LifeIcon.fillAmount = 0.66f;
					break;

				case 1:
					LifeIcon.fillAmount = 0.33f;
					break;

				case 0:
					LifeIcon.fillAmount = 0;
					break;
			}
		}

		private void OnTriggerEnter2D(Collider2D collision)
		{
			if (GameState.State == GameEnum.START_GAME)
			{
				if (collision.gameObject.layer == LayerMask.NameToLayer("Character"))
				{
					var ai = collision.GetComponent<PlayerAI>();

					// An AI in mData takes precedence over a prop in mProp, and the PlayerAI found
					// on the colliding object is passed along.
					if (null != mData)
					{
						StageAIMgr.I.AAttackB(ai, mData);
					}
					else if (null != mProp)
					{
						StageAIMgr.I.PlayerChiProp(ai, mProp);

					}

				}
			}

		}
	}
}
