/*
 * Delegates that convert an input value into a target value, in a generic public form and an
 * untyped internal form.
 */
namespace LitJson
{
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
    
    internal delegate object ImporterFunc (object input);
}
