/*
 * Moves a lane creature across the screen from one lane end to the other, then plays its kill
 * effect and removes it. Init reads the lane ends and a per-level table row from the argument
 * array, picks a random direction, and sizes the RectTransform, the TestFangkuai state rects and a
 * trigger BoxCollider2D from that row. Update then translates the creature each frame while the
 * game state is START_GAME and calls CheckIsOut, which ends in DestroySelf. DestroySelf stops
 * motion, waits 1.5 seconds for the death effect, hands the creature to StageAIMgr.DesOb and
 * destroys the GameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BDFramework.Mgr;
using BDFramework;
using BDFramework.Helper;
using UnityEngine.UI;
using FightGame.VelsaRia;

namespace FightGame.AI
{
	public class EnemyAI : BaseAI
	{

		GameObject Gb;
		EnemyAI ei;
		saidaoitem sdm;
		RectTransform rtf;
		SaidaoEx ex;
		BoxCollider2D Collier;
		TestFangkuai Fang;
		Vector3 StartPoint;
		Vector3 EndPoint;
		bool MoveDir = false;
		float speed;
		Vector3 MoveDirection;
		bool StartMove=false;
		bool IsOut = false;

        private void Update()
        {
			if (GameState.State == GameEnum.START_GAME)
			{
				// StartPoint stays zero until Init assigns it, so this keeps Update idle before
				// initialisation.
				if (StartPoint.Equals(Vector3.zero))
				{
					return;
				}

				if (null != rtf && StartMove)
				{
					rtf.Translate(MoveDirection * speed * Time.deltaTime);
					CheckIsOut();
				}
            }
        }

        private void FixedUpdate()
		{
			
		}

		public override void Init(params object[] args)
		{
			Gb = (GameObject)args[2];
			sdm = (saidaoitem)args[3];
			ex = (SaidaoEx)args[1];
			Fang = GetComponent<TestFangkuai>();
			rtf = this.GetComponent<RectTransform>();
			Fang.Animations = (List<EnemySprite>)args[4];

			// The integer Random.Range excludes its upper bound, so rId is 0 or 1 with equal odds;
			// 1 means travel along rtf.right, with the icon and level text mirrored 180° about Y.
			var rId = Random.Range(0, 2);
			MoveDir = rId == 1 ? true : false;
			Fang.Icon.localRotation = rId == 1 ? Quaternion.Euler(0,180,0) : Quaternion.identity;
			Fang.LvTexttf.localRotation = rId == 1 ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;

			if (MoveDir)
			{
				StartPoint = ex.StartPoint;
				EndPoint = ex.EndPoint;
				if(EndPoint.x > 0)
                {
					// Pushes this creature's end 100 units past the lane edge so it leaves the
					// screen before it is removed; the shared lane data itself stays as it is.
					EndPoint.x += 100;
                }
				else
                {
					EndPoint.x -= 100;
				}
				MoveDirection = rtf.right;
			}
			else {
				// The reverse direction swaps the lane ends and travels along -rtf.right, with the
				// same 100-unit overshoot.
				StartPoint = ex.EndPoint;
				EndPoint = ex.StartPoint;

				if (EndPoint.x > 0)
				{
					EndPoint.x += 100;
				}
				else
				{
					EndPoint.x -= 100;
				}
				MoveDirection =- rtf.right;

			}

			m_AIType = AIType.Enemy;

			// Width is height times Imagefactor, for example Height 40 and Imagefactor 1.5 give
			// 60×40, shared by every state rect and the collider.
			var size = new Vector2(sdm.Height * sdm.Imagefactor, sdm.Height);
			rtf.sizeDelta = size;
			Fang.Att.sizeDelta = size;
			Fang.Up.sizeDelta = size;
			Fang.Dead.sizeDelta = size;
			Fang.AddLife.sizeDelta = size;
			Fang.Icon.sizeDelta = size;
			
			rtf.anchoredPosition3D = StartPoint;
			// Life takes the row Id rather than a hit count; PlayerAI.BeAttack compares it with
			// the player's level.
			Life = sdm.Id;
			speed = sdm.Speed;
			Exp = sdm.Eatexp;
			AIId = sdm.Id;
			Collier = gameObject.AddComponent<BoxCollider2D>();
			Collier.size = size;
			// As a trigger the enemy overlaps the player instead of pushing it, and
			// TestFangkuai.OnTriggerEnter2D handles the contact.
			Collier.isTrigger = true;
			Fang.mData = this;
			Fang.Init(this);
			gameObject.layer = LayerMask.NameToLayer("enemy");
			StartMove = true;
		}

		public override void Spown(Vector3 startpoint, Vector3 endpoint)
		{

		}

		public override void Move(Vector3 direction)
		{

		}

		public override void BeAttack(BaseAI aI)
		{

		}

		public override void Dead()
		{

		}

		void CheckIsOut()
        {
			// Removed when within 0.3 of the end point or past it, so a large step per frame
			// cannot carry it beyond.
			if (Vector3.Dot(EndPoint - rtf.anchoredPosition3D, MoveDirection) < 0.3f)
			{
				DestroySelf();
			}
		}


		/// <summary>
		/// The collider is disabled first so no further contacts register during the 1.5-second
		/// death effect.
		/// </summary>
		public void DestroySelf()
        {
			Collier.enabled = false;
			StartMove = false;

			Fang.BeKill();
			StartCoroutine(StartDispose());
		}

		IEnumerator StartDispose()
        {
			yield return new WaitForSeconds(1.5f);
			StageAIMgr.I.DesOb(this);
			Destroy(gameObject);

		}
	}
}
