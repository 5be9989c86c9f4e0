/*
 * Drives the player creature: touch input from InputInGame reaches Move, BeginMove and StopMove,
 * which translate the RectTransform and start or stop an idle timer. Init sizes it from the
 * current level row, gives it a solid BoxCollider2D with a gravity-free dynamic Rigidbody2D, sets
 * three lives and registers with InputInGame. While the state is START_GAME, Update advances three
 * timers: invincibility after damage, the upgrade flag, and the idle pause. BeAttack and ChiProp
 * settle contacts with enemies and props. Eating raises Exp and can move to the next table row
 * through UpLevel, and losing every life leads to Dead and delayed removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BDFramework.Mgr;
using System.Linq;
using BDFramework;
using BDFramework.Helper;
using BDFramework.Core;
using UnityEngine.UI;
using FightGame.VelsaRia;

namespace FightGame.AI
{
	public class PlayerAI : BaseAI
	{
		GameObject Gb;
		EnemyAI ei;
		saidaoitem sdm;
		public RectTransform rtf;
		SaidaoEx ex;
		BoxCollider2D Collier;
		[HideInInspector]
		public TestFangkuai Fang;
		List<BDFramework.BaseProp> GetProps;

		public int level = 0;
		Vector3 StartPoint;
		Vector3 EndPoint;
		bool MoveDir = false;
		public float speed;
		Vector3 MoveDirection=Vector3.zero;
		float MoveScreenLenth;
		float MoveSpeed;

		InputInGame inputInGame;
		bool WuDiBol;
		bool UpLevelBol;
		bool StartMove = false;  //开始游戏后才会开始移动 主要是选择外部界面会移动
		[HideInInspector]
		public saidaoitem curlevelitem;

		bool StartMoveBol = false;

		bool StopFingerMoveBol = false;
		float StopFingerMoveDuation = 5;

		float CurStopFingerMoveTime;
		float LastStopFingerMoveTime;

		float CurWudiTime = 0;
		float LastWudiTime = 0;
		float WudiDution = 2;

        float CurUPTime = 0;
        float LastUpTime = 0;
        float UpDution = 0.5f;

		bool IsOut = false;

        private void Update()
        {
			if (GameState.State == GameEnum.START_GAME)
			{
                MovePlayer();
				if (WuDiBol)
				{
					ComputeWudiTime();
				}
                if (UpLevelBol)
                {
                    ComputeUpTime();
                }
				FiveSecondNoOpeten();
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
			MoveDir = Random.Range(0, 2) == 1 ? true : false;

			//切记
			MoveDir = false;

			curlevelitem = sdm;
			// With MoveDir forced to false, only the else branch runs, so StartPoint takes the
			// lane's end and EndPoint its start.
			if (MoveDir)
			{
				StartPoint = ex.StartPoint;

				EndPoint = ex.EndPoint;
			}
			else
			{
				StartPoint = ex.EndPoint;
				EndPoint = ex.StartPoint;
			}

			m_AIType = AIType.Player;

			var size = new Vector2(sdm.Height * sdm.Imagefactor, sdm.Height);
			rtf.sizeDelta = size;
			Fang.Att.sizeDelta = size;
			Fang.Up.sizeDelta = size;
			Fang.Dead.sizeDelta = size;
			Fang.AddLife.sizeDelta = size;
			Fang.Icon.sizeDelta = size;
			
			// The spawn position is a random offset of 0 to 4 units on x and y from the anchor,
			// not a lane end.
			rtf.anchoredPosition3D = new Vector3(Random.Range(0f, 4f), Random.Range(0f, 4f));
			// Here Life is a hit count of 3, while level holds the tier that BeAttack compares
			// against an enemy's Life. Exp starts at this row's Leveluprequire, so later
			// thresholds are checked against the running total.
			Life = 3;
			level = sdm.Id;
			Exp = sdm.Leveluprequire;
			speed = 150;
			AIId = sdm.Id;
			Collier = gameObject.AddComponent<BoxCollider2D>();
			Collier.size = size;
			// A non-trigger collider on a dynamic Rigidbody2D lets the enemies' trigger colliders
			// receive OnTriggerEnter2D. Zero gravity keeps the body from falling, and continuous
			// detection reduces missed contacts at speed.
			Collier.isTrigger = false;
			var r = gameObject.AddComponent<Rigidbody2D>();
			r.gravityScale = 0;
			r.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
			r.bodyType = RigidbodyType2D.Dynamic;
			
			Fang.mData = this;
			Fang.Init(this);
			gameObject.layer = LayerMask.NameToLayer("Character");
			GetProps = new List<BDFramework.BaseProp>();
			WuDiBol = false;
			MoveDirection = Vector3.zero;

			// This needs a scene object named "InputInGame" carrying an InputInGame component;
			// otherwise GetComponent is called on null and throws.
			inputInGame = GameObject.Find("InputInGame").GetComponent<InputInGame>();
			inputInGame.MoveInit(this);

			StartMove = true;
		}

		public override void Spown(Vector3 startpoint, Vector3 endpoint)
		{

		}

		public override void Move(Vector3 direction)
		{

		}

        /// <summary>
        /// The outcome depends on diff = enemy.Life - level. At diff ≤ 0 the player eats the enemy;
        /// 1 costs one life, 2 or 3 cost two, and 4 or more cost three. While WuDiBol is set,
        /// damage is ignored. For example, level 5 against Life 8 gives diff 3 and costs two lives.
        /// aI must be an EnemyAI or the cast throws. ReduceLife runs before Fang.ReduceLife so the
        /// bar reads the updated Life.
        /// </summary>
        public override void BeAttack(BaseAI aI)
        {
			if (null == aI)
				return;

			var enemy = (EnemyAI)aI;

			if (level >= enemy.Life)
			{
				ChiChongzi(enemy);

				Sound.I.PlaySound("eat");
			}
			else if (level < enemy.Life)
			{
				if (enemy.Life - level == 1)
				{
					if (WuDiBol)
						return;
					ReduceLife(1);
					Fang.ReduceLife(1);

				}
				else if (enemy.Life - level > 1 && enemy.Life - level < 4)
				{
					if (WuDiBol)
						return;
					ReduceLife(2);
					Fang.ReduceLife(2);
				}
				else if (enemy.Life - level >= 4)
				{
					if (WuDiBol)
						return;
					ReduceLife(3);
					Fang.ReduceLife(3);
				}
			}
		}

		public void ChiProp(PropAI b)
        {
			ChiPropFuc(b);
		}

		/// <summary>
		/// ReLife restores Life to 3, and Fang.ReduceLife(0) only refreshes the bar from Life.
		/// Every prop, including a type not matched here, is removed by b.DestroySelf afterwards.
		/// </summary>
		void ChiPropFuc(PropAI b)
        {
			var gameingUI = (Gameing)BDFramework.UI.I.GetUI(UIName.Gameing);

			switch (b.mPropType)
			{
				case BDFramework.PropType.ReLife:
					Life = 3;
					Fang.ReduceLife(0);
					BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色吃恢复生命道具：" + Life.ToString());
					break;
				case BDFramework.PropType.DoubleScore:
					StageAIMgr.I.playerChiDouble(20);
					gameingUI.PlayerChiProp(PropType.DoubleScore, b.Life, 20);

					BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色吃双倍积分道具");
					break;
				case BDFramework.PropType.ZhaDan:
					StageAIMgr.I.KillAllEnemy();
					BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色吃砸蛋道具");
					break;
				case BDFramework.PropType.ToHightLevel:
					StageAIMgr.I.playerChiChangeProp(10);
					gameingUI.PlayerChiProp(PropType.ToHightLevel, b.Life, 10);

					BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色吃变身道具");
					break;
			}
			b.DestroySelf();
		}


		/// <summary>
		/// Only args[1] is read and it must be a saidaoitem, so args[0] can be anything. Resetting
		/// CurUPTime keeps UpLevelBol set for the next 0.5 seconds. The BoxCollider2D added by Init
		/// is reused and resized.
		/// </summary>
		public void UpLevel(params object[] args)
		{
			saidaoitem temp = (saidaoitem)args[1];

			curlevelitem = temp;

			var size = new Vector2(temp.Height * temp.Imagefactor, temp.Height);

			var enemyIcons = StageAIMgr.I.LoadHelp.EnemyIcons.EnemyIcons[temp.Prefabname];


			rtf.sizeDelta = size;
			Fang.UpLevel(this, enemyIcons, size, temp.Id);
			UpLevelBol = true;

            CurUPTime = 0;
            LastUpTime = 0;

			Collier = gameObject.GetComponent<BoxCollider2D>();
            Collier.size = size;

			Sound.I.PlaySound("upgrades");
		}

		public override void Dead()
		{
			DestroySelf();
		}

        public void BeginMove() //开始触屏
        {
			StopFingerMove(false);
		}
		/// <summary>
		/// The step is movelenth × (speed − 15) × deltaTime in local space. For example, movelenth
		/// 1, speed 150 and a 0.02 s frame move 2.7 units.
		/// </summary>
		public void Move(Vector3 movedir, float movelenth)  //触屏中
		{
			if (!StartMove)  //判断是否开始游戏,否-返回，是-继续执行
				return; 

			StartMoveBol = true;  //move条件
			MoveDirection = movedir;
			MoveScreenLenth = movelenth;

            if (null != rtf)
            {
				rtf.Translate(MoveDirection * MoveScreenLenth * (speed-15) * Time.deltaTime);
            }
        }

		/// <summary>
		/// Lifting the finger clears the direction and starts the idle countdown that
		/// FiveSecondNoOpeten checks.
		/// </summary>
		public void StopMove()  //手离开触屏
        {
			StartMoveBol = false;
			MoveDirection = Vector3.zero;
			MoveScreenLenth = 0;

			StopFingerMove(true);

		}

		public void StopFingerMove(bool at)
        {
			if(at)
            {
				StopFingerMoveBol = true;
				CurStopFingerMoveTime = 0;
            }
            else
            {
				StopFingerMoveBol = false;
				CurStopFingerMoveTime = 0;
            }
        }

		void MovePlayer()
        {
        }

		/// <summary>
		/// LastStopFingerMoveTime stays 0, so the pause fires once the accumulated time exceeds 5
		/// seconds. It shows the pause UI and sets timeScale to 0, which also freezes every
		/// deltaTime-based timer. StopFingerMoveBol is cleared, so it fires again only after the
		/// next StopMove.
		/// </summary>
		void FiveSecondNoOpeten()
        {
            if (StopFingerMoveBol)
            {
				CurStopFingerMoveTime += Time.deltaTime;

				if(CurStopFingerMoveTime - LastStopFingerMoveTime > StopFingerMoveDuation)
                {
					CurStopFingerMoveTime = 0;
					StopFingerMoveBol = false;

					Gameing gameing = (Gameing)BDFramework.UI.I.GetUI(UIName.Gameing);

						gameing.ShowPauseUI(true);
						Time.timeScale = 0;


                }
            }
        }

		//角色吃到虫子
		public void ChiChongzi(EnemyAI e)
		{
			// The gain is doubled while DoubelProp is set; for example, e.Exp 10 adds 20. Below
			// level 12, a TbSaiDao row with Id level + 1 must exist, and at most one level is
			// gained per meal even if Exp passes several thresholds.
			int gain = StageAIMgr.I.DoubelProp ? e.Exp * 2 : e.Exp;
			Exp += gain;
			StageMgr.I.playerExpChange(gain, Exp);

			if (level < 12)
			{
				//判断升级
				saidaoitem newSaidao = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Where(x => x.Id == level + 1).FirstOrDefault();
				int leveluprequire = newSaidao.Leveluprequire;
				if (Exp >= leveluprequire)
				{
					level++;
					StageMgr.I.playerLvChange(level);
					UpLevel(level, newSaidao);
				}
			}


			// Both branches add one to ComboChi and notify the UI; the else branch first calls
			// ChiCombo. The archived best combo is raised whenever the count exceeds it.
			if (StageAIMgr.I.StartComboChiBol)
			{
				StageAIMgr.I.ComboChi++;
				var playerArchive = BDFramework.Archive.I.GetArchive<PlayerArchive>();
				if (StageAIMgr.I.ComboChi > playerArchive.m_PlayerData.PlayerHightCombe)
					playerArchive.m_PlayerData.PlayerHightCombe = StageAIMgr.I.ComboChi;
				((Gameing)BDFramework.UI.I.GetUI(UIName.Gameing)).PlayerCombe(1);
			}
			else
			{
				StageAIMgr.I.ChiCombo();
				StageAIMgr.I.ComboChi++;
				((Gameing)BDFramework.UI.I.GetUI(UIName.Gameing)).PlayerCombe(1);
			}

			e.DestroySelf();

			BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色吃虫子：" + e.Life.ToString());
		}

		/// <summary>
		/// Invincibility lasts just over 2 seconds of scaled time after a survived hit, then the
		/// counter resets for the next one.
		/// </summary>
		void ComputeWudiTime()
        {
			CurWudiTime += Time.deltaTime;
            if (CurWudiTime - LastWudiTime > WudiDution)
            {
				CurWudiTime = 0;
				WuDiBol = false;
            }
        }

        void ComputeUpTime()
        {
            CurUPTime += Time.deltaTime;
            if (CurUPTime - LastUpTime > UpDution)
            {
                CurUPTime = 0;
                UpLevelBol = false;


            }
        }

        /// <summary>
        /// Life is clamped at 0: for example, Life 2 hit for 3 reaches -1, is set to 0, reported as
        /// (3, 0), and Dead follows. Invincibility starts only when the player survives.
        /// </summary>
        void ReduceLife(int num)
        {
			Life -= num;

            if (Life > 0)
            {
                WuDiBol = true;

                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色受击：" + num.ToString());
                StageMgr.I.playerLifeDires(num, Life);

            }
            else
            {
                //死亡
                Life = 0;
                BDFramework.BDLog.Log(BDFramework.BDLog.Tag_Battle, "角色死亡：" + num.ToString());
                StageMgr.I.playerLifeDires(num, Life);
                Dead();
            }
        }

        void CheckIsOut()
		{
			if (Vector3.Distance(EndPoint, rtf.anchoredPosition3D) < 0.3f)
			{
				DestroySelf();
			}
		}

		void DestroySelf()
		{
			Collier.enabled = false;
			StartMove = false;
			Fang.BeKill();
			StartCoroutine(StartDispose());
		}

		/// <summary>
		/// The life and Sectf bars are hidden at once; after 1.5 seconds StageMgr.playerDead runs
		/// before DesOb and the object is destroyed.
		/// </summary>
		IEnumerator StartDispose()
		{
			Fang.lifetf.gameObject.SetActive(false);
			Fang.Sectf.gameObject.SetActive(false);

			yield return new WaitForSeconds(1.5f);
			StageMgr.I.playerDead();
			StageAIMgr.I.DesOb(this);
			Destroy(gameObject);

		}
	}
}
