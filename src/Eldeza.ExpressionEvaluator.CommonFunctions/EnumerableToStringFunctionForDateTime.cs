using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Implements the ToString(IReadOnlyList&lt;Nullable&lt;DateTime&gt;&gt;, string separator) custom function.
    /// </summary>
    [GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunctionAttribute]
    public sealed class EnumerableToStringFunctionForDateTime : ICustomFunction<IReadOnlyList<NullableWrapperOfStruct<DateTime>>, string, string>
    {
        private readonly ToStringFunctionForDateTime _toStringFunction;

        /// <summary>
        /// Intializes a new instance of the <see cref="EnumerableToStringFunctionForDateTime" /> type.
        /// </summary>
        public EnumerableToStringFunctionForDateTime()
        {
            _toStringFunction = new ToStringFunctionForDateTime();
        }

        /// <summary>
        /// Gets the name of the <see cref="EnumerableToStringFunctionForDateTime" /> custom function.
        /// </summary>
        public string Name => "ToString";

        /// <summary>
        /// Gets the description of the <see cref="EnumerableToStringFunctionForDateTime" /> custom function.
        /// </summary>
        public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction)_toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <summary>
        /// Evaluates the <see cref="EnumerableToStringFunctionForDateTime" /> custom function call.
        /// </summary>
        /// <param name="collection">The value on which function is evaluated.</param>
        /// <param name="separator">The separator argument of function call.</param>
        /// <param name="evaluationContext">The expression evaluation context.</param>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<NullableWrapperOfStruct<DateTime>> collection, string separator)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            var builder = new StringBuilder();
            var isFirst = true;
            foreach (var item in collection)
            {
                if (!isFirst)
                {
                    builder.Append(separator);
                }
                isFirst = false;
                builder.Append(_toStringFunction.Evaluate(evaluationContext, item));
            }
            return builder.ToString();
        }
    }
}
