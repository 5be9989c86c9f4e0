using UnityEngine;

namespace FightGame
{
    /// <summary>
    /// 主界面面板（MainUIPanel），GameUI按UIName.MainUI显示和关闭
    /// </summary>
    public class MainUI : MonoBehaviour
    {
    }
}
