// Stands in for the members the NCalc build the expression evaluator was written against adds to
// NCalc.Expression and NCalc.EvaluateOptions; CoreCLR-NCalc has neither.
using System;
using System.Runtime.CompilerServices;
using L = System.Linq.Expressions;

namespace NCalc
{
    /// <summary>
    /// The custom conversion table of an expression, the lambda that reads it, and the bitwise shift option.
    /// </summary>
    public static class ExpressionConversions
    {
        private static readonly ConditionalWeakTable<Expression, ICustomConversionTable> Tables = new();

        extension(Expression expression)
        {
            /// <summary>
            /// The table the expression was given, which <see cref="ToLambdaWithConversions{TContext, TResult}"/>
            /// reads; CoreCLR-NCalc's ToLambda converts only between primitive types.
            /// </summary>
            public ICustomConversionTable? CustomConversionTable
            {
                get => Tables.TryGetValue(expression, out var table) ? table : null;
                set => Tables.AddOrUpdate(expression, value ?? throw new ArgumentNullException(nameof(value)));
            }

            /// <summary>
            /// The expression as a function of a context object: NCalc's own lambda where it builds one;
            /// where it cannot (the result needs one of the table's conversions, an
            /// operator of a value type takes a widened number, strings are joined) and the expression
            /// parses and has a table, the lambda <see cref="ConvertingLambdaBuilder"/> builds.
            /// </summary>
            public Func<TContext, TResult> ToLambdaWithConversions<TContext, TResult>()
            {
                try
                {
                    return expression.ToLambda<TContext, TResult>();
                }
                catch (Exception) when (expression.CustomConversionTable is not null && !expression.HasErrors())
                {
                    var context = L.Expression.Parameter(typeof(TContext), "ctx");
                    var body = new ConvertingLambdaBuilder(context, expression.CustomConversionTable)
                        .BuildResult(expression.ParsedExpression, typeof(TResult));
                    return L.Expression.Lambda<Func<TContext, TResult>>(body, context).Compile();
                }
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
