namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The flags the constructors of <see cref="NullableAttribute"/> store.
    /// </summary>
    internal sealed partial class NullableAttribute
    {
        /// <summary>
        /// The nullability of the annotated type and of its type arguments, in order.
        /// </summary>
        public readonly byte[] NullableFlags;
    }

    /// <summary>
    /// The flag the constructor of <see cref="NullableContextAttribute"/> stores.
    /// </summary>
    internal sealed partial class NullableContextAttribute
    {
        /// <summary>
        /// The default nullability of the annotated type's or method's members.
        /// </summary>
        public readonly byte Flag;
    }
}
