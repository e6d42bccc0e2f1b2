/*
 * Holds a member's reflection info, whether it is a field, and its Type.
 */
namespace LitJson {
    using System;
    using System.Reflection;

    internal struct PropertyMetadata {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}
