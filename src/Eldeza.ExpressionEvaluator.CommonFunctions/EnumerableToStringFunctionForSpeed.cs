using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Implements the ToString(IReadOnlyList&lt;Speed&gt;, string separator, string arg0, string arg1) custom function.
    /// </summary>
    [GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunctionAttribute]
    public sealed class EnumerableToStringFunctionForSpeed : ICustomFunction<IReadOnlyList<Speed>, string, string, string, string>
    {
        private readonly ToStringFunctionForSpeed _toStringFunction;

        /// <summary>
        /// Intializes a new instance of the <see cref="EnumerableToStringFunctionForSpeed" /> type.
        /// </summary>
        public EnumerableToStringFunctionForSpeed()
        {
            _toStringFunction = new ToStringFunctionForSpeed();
        }

        /// <summary>
        /// Gets the name of the <see cref="EnumerableToStringFunctionForSpeed" /> custom function.
        /// </summary>
        public string Name => "ToString";

        /// <summary>
        /// Gets the description of the <see cref="EnumerableToStringFunctionForSpeed" /> custom function.
        /// </summary>
        public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction)_toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <summary>
        /// Evaluates the <see cref="EnumerableToStringFunctionForSpeed" /> custom function call.
        /// </summary>
        /// <param name="collection">The value on which function is evaluated.</param>
        /// <param name="separator">The separator argument of function call.</param>
        /// <param name="evaluationContext">The expression evaluation context.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Speed> collection, string separator, string arg0, string arg1)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            Guard.ThrowIf.Argument.IsNull(arg0, nameof(arg0));
            Guard.ThrowIf.Argument.IsNull(arg1, nameof(arg1));
            var builder = new StringBuilder();
            foreach (var item in collection)
            {
                if (builder.Length != 0)
                {
                    builder.Append(separator);
                }
                builder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1));
            }
            return builder.ToString();
        }
    }
}
