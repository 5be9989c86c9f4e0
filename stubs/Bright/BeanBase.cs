// Replaces the Luban (Bright) runtime's BeanBase; this project's own code, written from its callers
// (the 17 row classes in FightGame/VelsaRia derive from it and override GetTypeId), not from Luban's source.
namespace Bright.Config
{
    /// <summary>Base of every table row class.</summary>
    public abstract class BeanBase : Bright.Serialization.ITypeId
    {
        public abstract int GetTypeId();
    }
}
