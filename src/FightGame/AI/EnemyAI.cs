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
	/// <summary>
	/// Creature that crosses its lane once at a fixed speed and removes itself when it reaches the
	/// far side.
	/// </summary>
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
				// A zero start point means Init has not run yet, so nothing moves.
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

		/// <summary>
		/// Expects args[1] a SaidaoEx, args[2] a GameObject, args[3] a saidaoitem and args[4] a
		/// List of EnemySprite; other types throw on the cast.
		/// </summary>
		public override void Init(params object[] args)
		{
			Gb = (GameObject)args[2];
			sdm = (saidaoitem)args[3];
			ex = (SaidaoEx)args[1];
			Fang = GetComponent<TestFangkuai>();
			rtf = this.GetComponent<RectTransform>();
			Fang.Animations = (List<EnemySprite>)args[4];

			// Random.Range with int bounds excludes the maximum, so rId is 0 or 1 with equal
			// chance.
			var rId = Random.Range(0, 2);
			MoveDir = rId == 1 ? true : false;
			Fang.Icon.localRotation = rId == 1 ? Quaternion.Euler(0,180,0) : Quaternion.identity;
			Fang.LvTexttf.localRotation = rId == 1 ? Quaternion.Euler(0, 180, 0) : Quaternion.identity;

			if (MoveDir)
			{
				StartPoint = ex.StartPoint;
				if(ex.EndPoint.x > 0)
                {
					// Pushes the end 100 units past the lane edge so the creature leaves the
					// screen before it is removed. This writes into ex itself, so each reuse of
					// the same lane moves that end 100 further out.
					ex.EndPoint.x += 100;
                }
				else
                {
					ex.EndPoint.x -= 100;
				}
				EndPoint = ex.EndPoint;
				MoveDirection = rtf.right;
			}
			else {
				StartPoint = ex.EndPoint;

				if (ex.StartPoint.x > 0)
				{
					ex.StartPoint.x += 100;
				}
				else
				{
					ex.StartPoint.x -= 100;
				}
				EndPoint = ex.StartPoint;
				MoveDirection =- rtf.right;

			}

			m_AIType = AIType.Enemy;

			var size = new Vector2(sdm.Height * sdm.Imagefactor, sdm.Height);
			rtf.sizeDelta = size;
			Fang.Att.sizeDelta = size;
			Fang.Up.sizeDelta = size;
			Fang.Dead.sizeDelta = size;
			Fang.AddLife.sizeDelta = size;
			Fang.Icon.sizeDelta = size;
			
			rtf.anchoredPosition3D = StartPoint;
			// Life holds the lane id and serves as the enemy's strength when fighting the player.
			Life = sdm.Id;
			speed = sdm.Speed;
			Exp = sdm.Eatexp;
			AIId = sdm.Id;
			Collier = gameObject.AddComponent<BoxCollider2D>();
			Collier.size = size;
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
			// Removed when within 0.3 of the end point; the speed has to stay small enough per
			// frame not to step past this radius.
			if (Vector3.Distance(EndPoint, rtf.anchoredPosition3D) < 0.3f)
			{
				DestroySelf();
			}
		}


		/// <summary>
		/// The collider is disabled first so the creature cannot be hit again during the 1.5 s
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
