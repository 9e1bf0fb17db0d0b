using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Represents a custom function "ToString", which will convert <see cref="System.Collections.Generic.IReadOnlyList{Eldeza.HVAC.ValueObjects.SpeedPressurePair}"/> to <see cref="string"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunction]
    public sealed partial class EnumerableToStringFunctionForSpeedPressurePair: ICustomFunction<System.Collections.Generic.IReadOnlyList<global::Eldeza.HVAC.ValueObjects.SpeedPressurePair>, string, string, string, string, string>
    {
        private readonly ToStringFunctionForSpeedPressurePair _toStringFunction;

        public string Name => "ToString";

        public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <param name="evaluationContext">An <see cref="ExpressionEvaluationContext"/> object, specifying an evaluation context.</param>
        /// <param name="collection">The first argument.</param>
        /// <param name="separator">The second argument.</param>
        /// <param name="arg0">The third argument.</param>
        /// <param name="arg1">The fourth argument.</param>
        /// <param name="arg2">The fifth argument.</param>
        /// <returns>
        /// A <see cref="string"/> object.
        /// </returns>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, System.Collections.Generic.IReadOnlyList<Eldeza.HVAC.ValueObjects.SpeedPressurePair> collection, string separator, string arg0, string arg1, string arg2)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));
            Guard.ThrowIf.Argument.IsNull(arg0, nameof(arg0));
            Guard.ThrowIf.Argument.IsNull(arg1, nameof(arg1));
            Guard.ThrowIf.Argument.IsNull(arg2, nameof(arg2));

            var stringBuilder = new System.Text.StringBuilder();
            foreach(var item in collection)
            {
                if (stringBuilder.Length != 0) stringBuilder.Append(separator);
                stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item, arg0, arg1, arg2));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Initializes the field <see cref="_toStringFunction"/>.
        /// </summary>
        public EnumerableToStringFunctionForSpeedPressurePair()
        {
            _toStringFunction = new ToStringFunctionForSpeedPressurePair();
        }
    }
}
