/*
 * Expression function "GetTranslation" that reads the Translation of a TransformationMatrix as a
 * Position3D, giving expressions the offset part of a transformation; a null matrix throws.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class GetTranslationFunction
	: ICustomFunction<TransformationMatrix, Position3D> {
	public string Name => "GetTranslation";

	public string Description => Resources.Strings.GetTranslationDescription;

	public Position3D Evaluate(ExpressionEvaluationContext evaluationContext, TransformationMatrix transformation) {
		Guard.ThrowIf.Argument.IsNull(transformation);

		return transformation.Translation;
	}
}
