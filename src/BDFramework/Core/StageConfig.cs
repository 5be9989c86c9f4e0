/*
 * Plain data for one stage: its id, scene name, enemy count, win and loss gold, and its Stage
 * record.
 */
using UnityEngine;

namespace BDFramework.Core
{
    public class StageConfig : BaseConfig
    {
        public int StageId;
        public string SceneName;
        public int EnemyNum;
        public int GoldNumWin;
        public int GoldNumLose;

        public FightGame.VelsaRia.Stage Config;


    }
}
