using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Guard;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Text;

namespace Eldeza.ExpressionEvaluator.CommonFunctions
{
    [CustomFunction]
    [GeneratedCode("SourceGenerator", "unknown")]
    public sealed partial class EnumerableToStringFunctionForYearDate : ICustomFunction<IReadOnlyList<NullableWrapperOfStruct<YearDate>>, string, string>
    {
        public string Name => "ToString";

        public string Description => Strings.CollectionToStringFunction(((IDocumentableFunction)_toStringFunction).Description.Replace(Strings.ToStringDescription, string.Empty));

        public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<NullableWrapperOfStruct<YearDate>> collection, string separator)
        {
            Guard.ThrowIf.Argument.IsNull(separator, nameof(separator));
            Guard.ThrowIf.Argument.IsNull(collection, nameof(collection));
            Guard.ThrowIf.Argument.IsNull(evaluationContext, nameof(evaluationContext));

            var stringBuilder = new StringBuilder();

            foreach (var singleItem in collection)
            {
                if (stringBuilder.Length != 0)
                {
                    stringBuilder.Append(separator);
                }

                stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, singleItem));
            }

            return stringBuilder.ToString();
        }

        public EnumerableToStringFunctionForYearDate()
        {
            _toStringFunction = new ToStringFunctionForYearDate();
        }
    }
}
