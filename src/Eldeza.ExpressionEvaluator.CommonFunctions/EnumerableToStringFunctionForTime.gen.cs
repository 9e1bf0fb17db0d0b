using System;
using System.Collections.Generic;
using System.Text;
using Eldeza.ExpressionEvaluator;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// A custom function that converts IReadOnlyList<Time> to string.
    /// </summary>
    [CustomFunctionAttribute]
    [System.CodeDom.Compiler.GeneratedCode("SourceGenerator", "unknown")]
    public sealed class EnumerableToStringFunctionForTime : ICustomFunction<System.Collections.Generic.IReadOnlyList<Time>, string,string,string>
    {
        private readonly ToStringFunctionForTime _toStringFunction;

        /// <summary>
        /// Initializes a new instance of the function.
        /// </summary>
        public EnumerableToStringFunctionForTime()
        {
            _toStringFunction = new ToStringFunctionForTime();
        }

        ///<inheritdoc/>
        public string Name => "ToString";

        ///<inheritdoc/>
        public string Description => Resources.Strings.CollectionToStringFunction(((IDocumentableFunction)_toStringFunction).Description.Replace(Resources.Strings.ToStringDescription,string.Empty));

        /// <summary>
        /// Converts a IReadOnlyList<Time> to string.
        /// </summary>
        /// <param name="evaluationContext">The evaluation context.</param>
        /// <param name="collection">The value to convert.</param>
        /// <param name="separator">The separator to use between values.</param>
        /// <param name="arg0">the format string.</param>
        /// <returns>The string.</returns>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, System.Collections.Generic.IReadOnlyList<Time> collection, string separator, string arg0)
        {
            Guard.ThrowIf.Argument.IsNull<string>(separator,"separator");
            Guard.ThrowIf.Argument.IsNull<System.Collections.Generic.IReadOnlyList<Time>>(collection,"collection");
            Guard.ThrowIf.Argument.IsNull<ExpressionEvaluationContext>(evaluationContext,"evaluationContext");
            Guard.ThrowIf.Argument.IsNull<string>(arg0,"arg0");

            var sb = new StringBuilder();
            foreach(var value in collection)
            {
                if (sb.Length> 0)
                {
                    sb.Append(separator);
                }
                sb.Append(_toStringFunction.Evaluate(evaluationContext, value, arg0));
            }
            return sb.ToString();
        }
    }
}
