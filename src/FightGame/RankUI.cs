using UnityEngine;

namespace FightGame
{
    /// <summary>
    /// 排行面板（RankPanel），并为排行榜上的AI生成随机名字
    /// </summary>
    public class RankUI : MonoBehaviour
    {
        static string[] Surnames = { "赵", "钱", "孙", "李", "周", "吴", "郑", "王", "冯", "陈", "褚", "卫", "蒋", "沈", "韩", "杨" };
        static string[] Names = { "小明", "大伟", "晓东", "子轩", "浩然", "一鸣", "梓涵", "欣怡", "雨桐", "嘉豪", "思远", "天佑" };

        /// <summary>
        /// 随机生成一个玩家名字：姓 + 名
        /// </summary>
        public static string GenerateSurname()
        {
            return Surnames[Random.Range(0, Surnames.Length)] + Names[Random.Range(0, Names.Length)];
        }
    }
}
