/*
 * Internal five-value state tag; InArray is its default value 0.
 */
namespace LitJson {

    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
