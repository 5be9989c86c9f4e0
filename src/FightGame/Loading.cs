/*
 * Shows a short progress bar. On each enable it resets a timer and loads the MainUI scene, and
 * Update fills the slider over a random duration picked once in Awake, then swaps the Loading UI
 * for MainUI.
 */
using BDFramework;
using BDFramework.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace FightGame
{
    public class Loading : MonoBehaviour
    {

        public Slider m_Loading;


        //标记开始读条
        bool StartLoading = false;
        //读条持续时间
        float dua = 0;
        float CurTime = 0;
        float LastTime = 0;
        private void Awake()
        {
            // The duration is between 0.28 and 0.68 s and is picked once per component, so every
            // later enable reuses the same length.
            dua = UnityEngine.Random.Range(0.28f, 0.68f);
        }
        private void OnEnable()
        {

            RefreshUI();

        }
        private void OnDisable()
        {
            
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if(StartLoading)
            {
                CurTime += Time.deltaTime;
                // Progress is elapsed time over duration, clamped to 0..1. For example, with dua
                // 0.5, 0.25 s gives 0.5, and any time past 0.5 s gives exactly 1, which ends the
                // bar.
                var valu = Mathf.Clamp(CurTime / dua, 0, 1);
                m_Loading.value = valu;
                if(valu == 1)
                {
                    //停止更新进度
                    StartLoading = false;
                    //打开面板
                    UI.I.ShowUI(UIName.MainUI);
                    //关闭自己
                    UI.I.CloseUI(UIName.Loading);
                }
            }
        }

        void RefreshUI()
        {
            CurTime = 0;
            LastTime = 0;
            StartLoading = true;

            SceneManager.LoadScene("MainUI");

        }
    }
}
