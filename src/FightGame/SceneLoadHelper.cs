/*
 * After waiting one fixed update, loads all Sprites under Art/Texture/Enemy/ plus each name in
 * Sprites from Resources. It stores them in an EnemySpriteEX dictionary keyed by that name,
 * publishes it through EnemyIcons, and then fires StageMgr's loadCompled event. Consumers read
 * through GetEnemySprite, which returns null for unknown names.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace FightGame
{
    public class SceneLoadHelper : MonoBehaviour
    {
        string[] EnemyNames = new string[]
        {
            "Enemy_01",
            "Enemy_02",
            "Enemy_03",
            "Enemy_04",
            "Enemy_05",
            "Enemy_06",
            "Enemy_07"
        };

        string[] PlayerNames = new string[]
        {
            "Player_01",
            "Player_02",
            "Player_03",
            "Player_04",
            "Player_05",
            "Player_06",
            "Player_07"
        };

        string[] Sprites = new string[]
        {
            "BugQueen",
            "CaveCaterpillar",
            "Crawler",
            "jiachong",
            "Larva",
            "mayi",
            "MeatBug",
            "piaochong",
            "PurpleScarab",
            "Scarab",
            "xiezi",
            "zhizhu",
        };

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


        /// <summary>
        /// Null until LoadGameSprites has run.
        /// </summary>
        [HideInInspector]
        public EnemySpriteEX EnemyIcons; // 敌人图标


        private Transform EnemyRoot;
        private Transform PlayerRoot;
        private Transform NavRoot;
        private Transform TrapRoot;
        private CameraMove CameraRoot;
        private InputInGame inGame; // 游戏输入指令

        void Awake()
        {
        }




        // 游戏开始初始化 动态加载资源
        IEnumerator Start()
        {
            // Loading starts only after the first fixed update.
            yield return new WaitForFixedUpdate();
            LoadGameSprites();
        }





        // Update is called once per frame
        void Update()
        {


        }

        // 动态加载怪物精灵 设定图集
        private void LoadGameSprites()
        {
            var path = "Art/Texture/Enemy/";
            EnemySpriteEX ex = new EnemySpriteEX();
            ex.Init();
            for (int i = 0; i < Sprites.Length; i++)
            {
                Sprite[] sprites = Resources.LoadAll<Sprite>(path + Sprites[i]);
                // Any non-null result gets a list entry, even if it holds no sprites.
                if (null != sprites)
                {
                    // Assigning through the indexer replaces any list already stored under the
                    // same name.
                    ex.EnemyIcons[Sprites[i]] = new List<EnemySprite>();
                    foreach (var item in sprites)
                    {
                        EnemySprite enemy = new EnemySprite();
                        enemy.sprite = item;
                        enemy.SpName = item.name;
                        ex.EnemyIcons[Sprites[i]].Add(enemy);
                    }
                }
            }
            // Published before the loadCompled event fires, so listeners can read the full set.
            EnemyIcons = ex;
            StageMgr.I.loadCompled.Invoke();
        }


    }


    public class EnemySpriteEX
    {
        public Dictionary<string, List<EnemySprite>> EnemyIcons; // 怪物图集

        // 初始化
        public void Init()
        {
            EnemyIcons = new Dictionary<string, List<EnemySprite>>();
        }

        // 获得怪物图集
        public List<EnemySprite> GetEnemySprite(string enenmyname)
        {
            if (null != EnemyIcons && EnemyIcons.Count > 0)
            {
                if (EnemyIcons.ContainsKey(enenmyname))
                {
                    return EnemyIcons[enenmyname];
                }
            }


            return null;
        }
    }
    public class EnemySprite
    {
        public string SpName;
        public Sprite sprite;
    }



}
