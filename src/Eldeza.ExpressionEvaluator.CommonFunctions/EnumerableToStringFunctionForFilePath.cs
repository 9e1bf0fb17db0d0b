using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Represents a custom function "ToString", which will convert <see cref="System.Collections.Generic.IReadOnlyList{Eldeza.CommonValueObjects.FilePath}"/> to <see cref="string"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunction]
    public sealed partial class EnumerableToStringFunctionForFilePath: ICustomFunction<System.Collections.Generic.IReadOnlyList<global::Eldeza.CommonValueObjects.FilePath>, string, string>
    {
        private readonly ToStringFunctionForFilePath _toStringFunction;

        public string Name => "ToString";

        public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <param name="evaluationContext">An <see cref="ExpressionEvaluationContext"/> object, specifying an evaluation context.</param>
        /// <param name="collection">The first argument.</param>
        /// <param name="separator">The second argument.</param>
        /// <returns>
        /// A <see cref="string"/> object.
        /// </returns>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, System.Collections.Generic.IReadOnlyList<Eldeza.CommonValueObjects.FilePath> collection, string separator)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

            var stringBuilder = new System.Text.StringBuilder();
            foreach(var item in collection)
            {
                if (stringBuilder.Length != 0) stringBuilder.Append(separator);
                stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, item));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Initializes the field <see cref="_toStringFunction"/>.
        /// </summary>
        public EnumerableToStringFunctionForFilePath()
        {
            _toStringFunction = new ToStringFunctionForFilePath();
        }
    }
}
