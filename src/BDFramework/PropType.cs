/*
 * Enumerates the prop kinds, numbered from zero starting with ReLife.
 */
namespace BDFramework
{
    public enum PropType
    {
        ReLife,
        DoubleScore,
        ZhaDan,
        ToHightLevel
    }
    

}
