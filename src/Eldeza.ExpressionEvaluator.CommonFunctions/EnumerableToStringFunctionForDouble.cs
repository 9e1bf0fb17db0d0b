using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Implements the ToString(IReadOnlyList&lt;double&gt;, string separator) custom function.
    /// </summary>
    [GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunctionAttribute]
    public sealed class EnumerableToStringFunctionForDouble : ICustomFunction<IReadOnlyList<double>, string, string>
    {
        private readonly ToStringFunctionForDouble _toStringFunction;

        /// <summary>
        /// Intializes a new instance of the <see cref="EnumerableToStringFunctionForDouble" /> type.
        /// </summary>
        public EnumerableToStringFunctionForDouble()
        {
            _toStringFunction = new ToStringFunctionForDouble();
        }

        /// <summary>
        /// Gets the name of the <see cref="EnumerableToStringFunctionForDouble" /> custom function.
        /// </summary>
        public string Name => "ToString";

        /// <summary>
        /// Gets the description of the <see cref="EnumerableToStringFunctionForDouble" /> custom function.
        /// </summary>
        public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction)_toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <summary>
        /// Evaluates the <see cref="EnumerableToStringFunctionForDouble" /> custom function call.
        /// </summary>
        /// <param name="collection">The value on which function is evaluated.</param>
        /// <param name="separator">The separator argument of function call.</param>
        /// <param name="evaluationContext">The expression evaluation context.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<double> collection, string separator)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            var builder = new StringBuilder();
            foreach (var item in collection)
            {
                if (builder.Length != 0)
                {
                    builder.Append(separator);
                }
                builder.Append(_toStringFunction.Evaluate(evaluationContext, item));
            }
            return builder.ToString();
        }
    }
}
