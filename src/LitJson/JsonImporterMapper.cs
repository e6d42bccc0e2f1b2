/*
 * Delegate shapes that convert one input value into another, untyped or generically typed.
 */
namespace LitJson {
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
