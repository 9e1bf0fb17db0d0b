/*
 * Rejects a null matrix through the guard and otherwise delegates all formatting to
 * TransformationMatrixFormatter. The matrix text is therefore defined there, not here.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ValueObjectsFormat;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class TransformationMatrixToStringConverter
    : ToStringConverter<TransformationMatrix>
{
    protected override string ConvertInner(TransformationMatrix transformationMatrix)
    {
        Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));

        return TransformationMatrixFormatter.Format(transformationMatrix);
    }
}
