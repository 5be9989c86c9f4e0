/*
 * Declares a type-id interface and the result codes for deserialization.
 */
namespace Bright.Serialization
{
    public interface ITypeId
    {
        int GetTypeId();
    }

    public enum EDeserializeError
    {
        OK,
        NOT_ENOUGH,
        EXCEED_SIZE,
    }
}
