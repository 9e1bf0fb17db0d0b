using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Lighting;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Represents a custom function "ToString", which will convert <see cref="System.Collections.Generic.IReadOnlyList{Prisarix.Common.ValueObjects.Lighting.Luminance}"/> to <see cref="string"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunction]
    public sealed partial class EnumerableToStringFunctionForLuminance: ICustomFunction<System.Collections.Generic.IReadOnlyList<global::Prisarix.Common.ValueObjects.Lighting.Luminance>, string, string, string, string>
    {
        private readonly ToStringFunctionForLuminance _toStringFunction;

        public string Name => "ToString";

        public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <param name="evaluationContext">An <see cref="ExpressionEvaluationContext"/> object, specifying an evaluation context.</param>
        /// <param name="collection">The first argument.</param>
        /// <param name="separator">The second argument.</param>
        /// <param name="arg0">The third argument.</param>
        /// <param name="arg1">The fourth argument.</param>
        /// <returns>
        /// A <see cref="string"/> object.
        /// </returns>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, System.Collections.Generic.IReadOnlyList<Prisarix.Common.ValueObjects.Lighting.Luminance> collection, string separator, string arg0, string arg1)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            Guard.ThrowIf.Argument.IsNull(arg0, nameof(arg0));
            Guard.ThrowIf.Argument.IsNull(arg1, nameof(arg1));

            var stringBuilder = new System.Text.StringBuilder();
            foreach(var item in collection)
            {
                if (stringBuilder.Length != 0) stringBuilder.Append(separator);
                stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Initializes the field <see cref="_toStringFunction"/>.
        /// </summary>
        public EnumerableToStringFunctionForLuminance()
        {
            _toStringFunction = new ToStringFunctionForLuminance();
        }
    }
}
