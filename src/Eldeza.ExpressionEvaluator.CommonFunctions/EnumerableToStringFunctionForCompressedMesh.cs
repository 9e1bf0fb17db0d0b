using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Eldeza.MeshCompression;
using Prisarix.Common.Guard;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    /// <summary>
    /// Represents a custom function "ToString", which will convert <see cref="System.Collections.Generic.IReadOnlyList{Eldeza.MeshCompression.CompressedMesh}"/> to <see cref="string"/>.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("SourceGenerator", "unknown")]
    [CustomFunction]
    public sealed partial class EnumerableToStringFunctionForCompressedMesh: ICustomFunction<System.Collections.Generic.IReadOnlyList<global::Eldeza.MeshCompression.CompressedMesh>, string, string>
    {
        private readonly ToStringFunctionForCompressedMesh _toStringFunction;

        public string Name => "ToString";

        public string Description => Strings.CollectionToStringFunction(_toStringFunction.Description.Replace(Strings.ToStringDescription, string.Empty));

        /// <param name="evaluationContext">An <see cref="ExpressionEvaluationContext"/> object, specifying an evaluation context.</param>
        /// <param name="collection">The first argument.</param>
        /// <param name="separator">The second argument.</param>
        /// <returns>
        /// A <see cref="string"/> object.
        /// </returns>
        public string Evaluate(ExpressionEvaluationContext evaluationContext, System.Collections.Generic.IReadOnlyList<Eldeza.MeshCompression.CompressedMesh> collection, string separator)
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
        public EnumerableToStringFunctionForCompressedMesh()
        {
            _toStringFunction = new ToStringFunctionForCompressedMesh();
        }
    }
}
