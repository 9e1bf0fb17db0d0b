/*
 * Registers the Vector3 overload of the Normalize formula function and passes
 * ZeroVectorStrategy.Throw, so a zero-length input raises an error instead of yielding a
 * direction.
 */
using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary> Функция расчета нормализованного единичного вектора направления по координатам от-до. </summary>
[CustomFunction]
public sealed class NormalizeFunctionForVector3: ICustomFunction<Vector3, Vector3>, IDocumentableFunction
{
    /// <summary>
    /// Shares its formula name with NormalizeFunctionForSpaceVector, which differs only in its
    /// argument type.
    /// </summary>
    public string Name => "Normalize";

    public string Description => Resources.Strings.NormalizeDescription;

    /// <inheritdoc />
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, Vector3 target) =>
        target.Normalize(ZeroVectorStrategy.Throw);
}
