/*
 * Delegates that write an object to a JsonWriter, in a typed public form and an untyped internal
 * form.
 */
namespace LitJson
{
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
}
