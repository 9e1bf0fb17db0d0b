namespace System.Runtime.CompilerServices
{
    // https://docs.microsoft.com/en-us/dotnet/api/system.runtime.compilerservices.nullableattribute?view=net-6.0

    /// <summary>
    /// Indicates that the use of nullable reference types should use the nullable annotations as they were specified.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Property |
                    AttributeTargets.Field |
                    AttributeTargets.Event |
                    AttributeTargets.Parameter |
                    AttributeTargets.ReturnValue |
                    AttributeTargets.GenericParameter,
        AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// Creates a new <see cref="NullableAttribute"/> instance with a single specified nullability.
        /// </summary>
        /// <param name="a">The nullability of the annotated member or generic type parameter.</param>
        public NullableAttribute(byte a)
        {
            // Single-flag form is stored as a one-element array so both constructors give the same
            // shape.
            NullableFlags = new[] { a };
        }

        /// <summary>
        /// Creates a new <see cref="NullableAttribute"/> instance with the specified nullability flags.
        /// </summary>
        /// <param name="a">The nullability flags.</param>
        public NullableAttribute(byte[] a)
        {
            // The array is kept as passed in, not copied.
            NullableFlags = a;
        }
    }

    // https://docs.microsoft.com/en-us/dotnet/api/system.runtime.compilerservices.nullablecontextattribute?view=net-6.0
    // ReSharper disable once IdentifierTypo
    /// <summary>
    /// Specifies the default nullable context used for all members and parameters in a type.
    /// </summary>
    // ReSharper disable once StyleCop.SA1623
    // ReSharper disable once StyleCop.SA1402
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method |
                    AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Creates a new <see cref="NullableContextAttribute"/> instance with the specified nullability.
        /// </summary>
        /// <param name="a">The default nullability.</param>
        public NullableContextAttribute(byte a)
        {
            // One byte sets the default nullability for every member of the annotated type.
            Flag = a;
        }
    }
}
