// Stands in for the members the NCalc build the expression evaluator was written against adds to
// NCalc.Expression and NCalc.EvaluateOptions; CoreCLR-NCalc has neither.
using System.Runtime.CompilerServices;

namespace NCalc
{
    /// <summary>
    /// The custom conversion table of an expression and the bitwise shift option.
    /// </summary>
    public static class ExpressionConversions
    {
        private static readonly ConditionalWeakTable<Expression, ICustomConversionTable> Tables = new();

        extension(Expression expression)
        {
            /// <summary>
            /// The table the expression was given; CoreCLR-NCalc's ToLambda converts only between
            /// primitive types and does not read it.
            /// </summary>
            public ICustomConversionTable? CustomConversionTable
            {
                get => Tables.TryGetValue(expression, out var table) ? table : null;
                set => Tables.AddOrUpdate(expression, value ?? throw new System.ArgumentNullException(nameof(value)));
            }
        }

        extension(EvaluateOptions)
        {
            /// <summary>
            /// CoreCLR-NCalc always parses the shift operators, so this adds no flag.
            /// </summary>
            public static EvaluateOptions AllowBitwiseShiftOperators => EvaluateOptions.None;
        }
    }
}
