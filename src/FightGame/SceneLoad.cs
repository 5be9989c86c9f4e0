/*
 * Loads the enemy sprite sheets one frame after the scene starts and publishes them through
 * EnemyIcons. Start waits for a fixed update, then LoadGameSprites reads every sprite under
 * Art/Texture/Enemy/ for each name in Sprites and groups them by that name in a fresh
 * EnemySpriteEX. Only after that does it swap the set into EnemyIcons and call
 * choujiang.loadCompled, so that call comes after the set is complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FightGame
{
    public class SceneLoad : MonoBehaviour
    {
        string[] EnemyNames = { "Enemy_01", "Enemy_02", "Enemy_03", "Enemy_04", "Enemy_05", "Enemy_06", "Enemy_07" };
        string[] PlayerNames = { "Player_01", "Player_02", "Player_03", "Player_04", "Player_05", "Player_06", "Player_07" };
        /// <summary>
        /// Each name is both the resource path under the enemy texture folder and the key its
        /// sprites are stored under.
        /// </summary>
        string[] Sprites = { "BugQueen", "CaveCaterpillar", "Crawler", "jiachong", "Larva", "mayi", "MeatBug", "piaochong", "PurpleScarab", "Scarab", "xiezi", "zhizhu" };

        int BugQ = 9;
        int CaveCa = 14;
        int Crawler = 13;
        int jiachong = 8;
        int Larva = 14;
        int mayi = 8;
        int MeatBug = 14;
        int piaochong = 16;
        int PurpleScarab = 16;
        int Scarab = 12;
        int xiezi = 16;
        int zhizhu = 8;

        //所有敌人的图片  名字的集合          敌人的图片
        [HideInInspector]
        public EnemySpriteEX EnemyIcons;

        Transform EnemyRoot;
        Transform PlayerRoot;
        Transform NavRoot;
        Transform TrapRoot;
        CameraMove CameraRoot;
        InputInGame inGame;

        void Awake()
        {
            
        }

        private IEnumerator Start()
        {
            // 让下一帧再加载
            yield return new WaitForFixedUpdate();

            LoadGameSprites();
        }

        private void Update()
        {

        }

        private void LoadGameSprites()
        {
            var Path = "Art/Texture/Enemy/";

            EnemySpriteEX EnemyIconsTemp = new EnemySpriteEX();
            EnemyIconsTemp.Init();

            for (int i = 0; i < Sprites.Length; i++)
            {
                Sprite[] p = Resources.LoadAll<Sprite>(Path + Sprites[i]);


                if (p != null)
                {
                    // The list for a key is replaced, not appended to, so a name listed twice
                    // keeps only its last load; each entry keeps the sprite and its own name for
                    // lookup within the sheet.
                    EnemyIconsTemp.EnemyIcons[Sprites[i]] = new List<EnemySprite>();
                    foreach (var item in p)
                    {
                        EnemySprite sp = new EnemySprite();
                        sp.sprite = item;
                        sp.SpName = item.name;
                        EnemyIconsTemp.EnemyIcons[Sprites[i]].Add(sp);
                    }
                }
            }
            EnemyIcons = EnemyIconsTemp;

            choujiang.loadCompled();
        }

    }
}
