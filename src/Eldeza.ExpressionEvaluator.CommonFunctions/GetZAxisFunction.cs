/*
 * Expression function "GetZAxis" returning the ZAxis vector of a TransformationMatrix, after a
 * guard that rejects a null matrix.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class GetZAxisFunction
	: ICustomFunction<TransformationMatrix, Vector3> {
	public string Name => "GetZAxis";

	public string Description => Resources.Strings.GetZAxisDescription;

	public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix target) {
		Guard.ThrowIf.Argument.IsNull(target);

		return target.ZAxis;
	}
}
