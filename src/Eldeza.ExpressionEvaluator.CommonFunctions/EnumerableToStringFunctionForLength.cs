using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Eldeza.Geometry;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.CommonValueObjects;
using Eldeza.ExpressionEvaluator.CommonFunctions.Resources;
using Prisarix.Common.ValueObjects.Common;
using System.CodeDom.Compiler;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
[GeneratedCode("SourceGenerator", "unknown")]
public sealed class EnumerableToStringFunctionForLength : ICustomFunction<IReadOnlyList<Length>, string, string, string>
{
	private readonly ToStringFunctionForLength _toStringFunction;

	public EnumerableToStringFunctionForLength()
	{
		_toStringFunction = new();
	} 

	/// <summary>
	/// Gets the function name.
	/// </summary>
	public string Name => "ToString";

	/// <summary>
	/// Gets the function description.
	/// </summary>
	public string Description => Strings.CollectionToStringFunction(
			((IDocumentableFunction)_toStringFunction).Description.Replace(Strings.ToStringDescription,string.Empty));


	public string Evaluate(ExpressionEvaluationContext evaluationContext, IReadOnlyList<Length> collection, string separator, string arg0)
	{
		ThrowIf.Argument.IsNull(separator);
		ThrowIf.Argument.IsNull(collection);
		ThrowIf.Argument.IsNull(evaluationContext);
		ThrowIf.Argument.IsNull(arg0);
		var stringBuilder = new StringBuilder();

		foreach (var element in collection)
		{
			if (stringBuilder.Length != 0)
			{
				stringBuilder.Append(separator);
			}

			stringBuilder.Append(_toStringFunction.Evaluate(evaluationContext, element, arg0));
		}
		return stringBuilder.ToString();
	}
}
