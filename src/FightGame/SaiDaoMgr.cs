/*
 * Singleton MonoBehaviour that, for each row of the TbSaiDao table, lays out horizontal lanes
 * across the panel between two corner images and keys them by the row Id. Awake sets I, and Init
 * must run before any lookup because it finds the panel and corners and builds the dictionary.
 * UpdateSaidao rebuilds the same layout from the corners' current positions. GetSaidao picks any
 * lane of a row at random, and GetSaidaoOfPlayer limits the pick by the row's lane count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FightGame
{
    public class SaiDaoMgr : MonoBehaviour
    {
        private static SaiDaoMgr _i;
        private Dictionary<int, MapSaidao> SaidaoDic; // 赛道字典
        private RectTransform SaidaoRoot;
        private TestCameraFourConners m_Conners;
        private RectTransform[] Coners;

        /// <summary>
        /// Holds whichever instance ran Awake most recently.
        /// </summary>
        public static FightGame.SaiDaoMgr I
        {
            get { return _i; }
            set { _i = value; }
        }

        private SaidaoEx Temp;

        void Awake()
        {
            _i = this;
        }


        public void Init()
        {

            SaidaoDic = new Dictionary<int, MapSaidao>();
            SaidaoRoot = GameObject.Find("Canvas/FangkuaiPanel").GetComponent<RectTransform>();
            m_Conners = GameObject.Find("Main Camera").GetComponent<TestCameraFourConners>();
            // Coners refers to the same array object as m_Conners.Images, so later rebuilds read
            // the images' current positions.
            Coners = m_Conners.Images;
            InitSaidao();
        }
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {


        }

        /// <summary>
        /// 初始化4个边角的坐标
        /// </summary>
        private void InitSaidao()
        {
            // One dictionary entry is built for each table row.
            var heightCount = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Count; // 所有的赛道数据

            // Lanes run from corner 1's x to corner 3's x, and are stacked from corner 1's y down
            // to corner 3's y.
            Vector3 leftUp = Coners[1].anchoredPosition3D;
            Vector3 RightDown = Coners[3].anchoredPosition3D;


            bool whileBol = true;
            float yPos = 0;
            int childindex = 0;
            for (int i = 0; i < heightCount; i++)
            {
                var item = BDFramework.Config.I.GameTables.TbSaiDao.DataList[i];
                var mapsaidao = new MapSaidao();
                mapsaidao.HeightId = item.Id;
                mapsaidao.Saidaos = new List<SaidaoEx>();
                whileBol = true;
                yPos = leftUp.y;

                childindex = 0;
                // Example: top y 500, bottom y -500 and Height 200 give lanes at 300, 100, -100,
                // -300 and -500; -500 is not below the bottom, then -700 ends the loop. A Height
                // of zero or less never reaches the exit.
                while (whileBol)
                {
                    yPos = yPos - item.Height;
                    if (yPos < RightDown.y)
                    {
                        whileBol = false;
                        break;
                    }
                    else
                    {
                        var saidao = new SaidaoEx();
                        // The increment happens before the assignment, so lane Ids start at 1 and
                        // rise top to bottom.
                        saidao.SaidaoId = childindex += 1;
                        saidao.StartPoint = new Vector3(leftUp.x, yPos, leftUp.z);
                        saidao.EndPoint = new Vector3(RightDown.x, yPos, RightDown.z);
                        mapsaidao.Saidaos.Add(saidao);
                    }
                }
                // A duplicate row Id overwrites the earlier entry.
                SaidaoDic[mapsaidao.HeightId] = mapsaidao;
            }


        }

        /// <summary>
        /// Needs Init to have run, since Coners is only set there; rows are recomputed from scratch
        /// into a new dictionary.
        /// </summary>
        public void UpdateSaidao()
        {
            SaidaoDic?.Clear();
            SaidaoDic = new Dictionary<int, MapSaidao>();
            var heightCount = BDFramework.Config.I.GameTables.TbSaiDao.DataList.Count; // 所有的赛道数据

            Vector3 leftUp = Coners[1].anchoredPosition3D;
            Vector3 RightDown = Coners[3].anchoredPosition3D;


            bool whileBol = true;
            float yPos = 0;
            int childindex = 0;
            for (int i = 0; i < heightCount; i++)
            {
                var item = BDFramework.Config.I.GameTables.TbSaiDao.DataList[i];
                var mapsaidao = new MapSaidao();
                mapsaidao.HeightId = item.Id;
                mapsaidao.Saidaos = new List<SaidaoEx>();
                whileBol = true;
                yPos = leftUp.y;

                childindex = 0;
                while (whileBol)
                {
                    yPos = yPos - item.Height;
                    if (yPos < RightDown.y)
                    {
                        whileBol = false;
                        break;
                    }
                    else
                    {
                        var saidao = new SaidaoEx();
                        saidao.SaidaoId = childindex += 1;
                        saidao.StartPoint = new Vector3(leftUp.x, yPos, leftUp.z);
                        saidao.EndPoint = new Vector3(RightDown.x, yPos, RightDown.z);
                        mapsaidao.Saidaos.Add(saidao);
                    }
                }//while
                SaidaoDic[mapsaidao.HeightId] = mapsaidao;
            }//for
        }




        /// <summary>
        /// 获取赛道
        /// </summary>
        /// <param name="congziid"></param>
        /// <returns></returns>
        public SaidaoEx GetSaidao(int congziid)
        {
            // Missing Ids throw KeyNotFoundException, and an empty lane list throws on index 0
            // because Range(0, 0) returns 0; the catch logs and rethrows the same exception.
            try
            {
                var saidaoDaos = SaidaoDic[congziid].Saidaos; // 获取同级赛道
                int index = UnityEngine.Random.Range(0, saidaoDaos.Count); // 随机赛道
                return saidaoDaos[index];
            }
            catch (Exception)
            {
                Debug.Log("#@!$");
                throw;
            }

        }

        public SaidaoEx GetSaidaoOfPlayer(int congziid, bool isPlayer)
        {
            try
            {
                var saidaoDaos = SaidaoDic[congziid].Saidaos; // 获取同级赛道
                int count = saidaoDaos.Count;
                int index = 0;
                // Ten or more lanes give index 4 to 6, five to nine give 4 up to count-1, one to
                // four give any lane; a count of 0 leaves index 0 and throws. Example: count 7
                // gives 4, 5 or 6.
                if (count >= 10)
                    index = UnityEngine.Random.Range(4, 7); // 随机赛道
                else if (count < 10 && count >= 5)
                    index = UnityEngine.Random.Range(4, count); // 随机赛道
                else if (count < 5 && count > 0)
                    index = UnityEngine.Random.Range(0, count); // 随机赛道

                return saidaoDaos[index];
            }
            catch (Exception)
            {
                Debug.Log("#@!$");
                throw;
            }

        }

    }
    /// <summary>
    /// One table row's lanes: HeightId is the row Id, and Saidaos is ordered top to bottom.
    /// </summary>
    public class MapSaidao
    {
        public int HeightId;
        public List<SaidaoEx> Saidaos;
    }

    public class SaidaoEx
    {
        public int SaidaoId;
        public float with;
        public float height;
        public Vector3 StartPoint;
        public Vector3 EndPoint;
    }


}
