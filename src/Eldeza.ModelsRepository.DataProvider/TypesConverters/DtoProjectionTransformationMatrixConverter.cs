/*
 * Stores a ProjectionTransformationMatrix in the shared DtoTransformationMatrix shape. ToDto
 * serializes the inner Matrix, and FromDto rebuilds that matrix and wraps it again, so the
 * projection type itself is not recorded.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoProjectionTransformationMatrixConverter : DtoConverter<ProjectionTransformationMatrix, DtoTransformationMatrix>
{
	/// <inheritdoc />
	public override DtoTransformationMatrix ToDto(ProjectionTransformationMatrix objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance);
		return new DtoTransformationMatrix(objInstance.Matrix);
	}

	/// <inheritdoc />
	public override ProjectionTransformationMatrix FromDto(DtoTransformationMatrix dtoObject)
	{
		ThrowIf.Argument.IsNull(dtoObject);
		// The DTO's ToTransformationMatrix produces the plain matrix. Any check on its contents
		// happens there or in the ProjectionTransformationMatrix constructor.
		return new ProjectionTransformationMatrix(dtoObject.ToTransformationMatrix());
	}
}
