namespace UnityActionCenter
{
    /// <summary>
    /// 所有UAction/UFunc的公共接口，ActionCenter按key存放它们
    /// </summary>
    public interface IUAction
    {
    }
}
