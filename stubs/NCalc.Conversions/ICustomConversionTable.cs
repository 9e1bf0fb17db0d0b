// Stands in for the custom conversion table of the NCalc build the expression evaluator was written
// against; CoreCLR-NCalc has none.
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace NCalc
{
    /// <summary>
    /// The conversions between value types an expression may apply, beside NCalc's own.
    /// </summary>
    public interface ICustomConversionTable
    {
        /// <summary>
        /// The method of the context type that turns a value of <paramref name="from"/> into
        /// <paramref name="to"/>; false when the table does not allow the pair.
        /// </summary>
        bool TryGetConversionMethod(Type from, Type to, Type contextType, [NotNullWhen(true)] out MethodInfo? conversionMethod);
    }
}
