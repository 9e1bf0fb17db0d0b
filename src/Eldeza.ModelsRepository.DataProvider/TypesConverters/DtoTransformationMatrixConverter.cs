/*
 * Maps TransformationMatrix to its flattened DTO and back by delegating to the DTO's constructor
 * and ToTransformationMatrix. Both directions guard their argument against null first.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoTransformationMatrixConverter : DtoConverter<TransformationMatrix, DtoTransformationMatrix>
{
    public override DtoTransformationMatrix ToDto(TransformationMatrix objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return new DtoTransformationMatrix(objInstance);
    }

    public override TransformationMatrix FromDto(DtoTransformationMatrix dtoTransformationObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoTransformationObject);
        return dtoTransformationObject.ToTransformationMatrix();
    }
}
