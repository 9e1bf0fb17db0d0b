using Eldeza.Localization;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <summary> Функция расчета нормализованного единичного вектора направления по координатам от-до. </summary>
[CustomFunction]
public sealed class NormalizeFunctionForSpaceVector :
    ICustomFunction<SpaceVector, Vector3>, IDocumentableFunction
{
    /// <summary>
    /// Same formula name as the Vector3 overload. A zero-length vector throws, because
    /// ZeroVectorStrategy.Throw is passed, so a formula cannot silently get a meaningless
    /// direction.
    /// </summary>
    public string Name => "Normalize";

    public string Description => Resources.Strings.NormalizeDescription;

    /// <inheritdoc />
    public Vector3 Evaluate(ExpressionEvaluationContext evaluationContext, SpaceVector target) =>
        target.Normalize(ZeroVectorStrategy.Throw);
}
