/*
 * Holds the splash screen for just over 4 seconds of scaled time after Start, then loads the
 * "MainUI" scene, shows GameUIPanel and closes SplashUI. StartShow is cleared before the switch,
 * so the switch happens only once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BDFramework;
using BDFramework.Mgr;
using BDFramework.GameStart;
using BDFramework.Core;
using UnityEngine.AI;
using FightGame.AI;

namespace FightGame
{
	public class SplashUIPanel : MonoBehaviour
	{
		bool StartShow = false;
		public Image Logo;
		public Image Bg;

		float dua = 4;
		float curTime = 0;
		float lastTime = 0;

		private void Awake()
		{
		}
		private void OnEnable()
		{
			RefreshUI();
		}
		private void OnDisable()
		{
		}

		// Start is called before the first frame update
		void Start()
		{
			StartShow = true;
			curTime = lastTime = 0;
		}

		// Update is called once per frame
		void Update()
		{
			if (StartShow)
			{
				curTime += Time.deltaTime;
				// With lastTime at 0, this tests the elapsed time against dua; for example, the
				// switch happens on the first frame past 4.0 seconds.
				if(curTime-lastTime > dua)
                {
					StartShow = false;
					SceneManager.LoadScene("MainUI");
					BDFramework.UI.I.ShowUI(BDFramework.Core.UIName.GameUIPanel);
					BDFramework.UI.I.CloseUI(BDFramework.Core.UIName.SplashUI);
				}
			}
		}

		public void RefreshUI()
		{
		}
	}
}
