/*
 * Moves families. Plain drawables get the matrix applied directly. Stamp parts have their
 * transformation recomputed relative to the stamp they belong to.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class StampTransformer : IMovedFamilyTransformationSetter, IFamilyAccessor
{
	public System.Type BaseSupportingFamilyType => typeof(IStamp);

	public void TransformBy(
		IPredefinedFamily family, 
		MovedObjectAdditionalParameters additionalParameters, 
		IRepositoryReadAccess readAccess, 
		TransformationMatrix transformationMatrix)
	{
		Guard.ThrowIf.Argument.IsNull(family);
		Guard.ThrowIf.Argument.IsNull(additionalParameters);
		Guard.ThrowIf.Argument.IsNull(readAccess);
		Guard.ThrowIf.Argument.IsNull(transformationMatrix);

		if(!StampPartId.TryParse(family.Id, out var stampPartId))
		{
			family.AsPredefined<ISpaceDrawable>().TransformBy(transformationMatrix);
			return;
		}

		var currentFamily = family.AsPredefined<IStamp>();
		var currentTransformation = currentFamily.Facade().Transformation;
		// If the owning stamp cannot be found, the part is left unchanged and no error is raised.
		if(!readAccess.TryGetPredefinedFamily(stampPartId.StampId, out var originalStampFamily))
		{
			return;
		}

		// The order of the factors matters for matrix products, and swapping them changes the
		// result.
		var transformationWithCorrection = transformationMatrix * additionalParameters.InitialOwnerMatrix * currentTransformation;
		var transformation = originalStampFamily.As<IStamp>().Transformation;

		// Multiplying by the inverse of the stamp's transformation expresses the result relative
		// to the stamp. With an identity stamp transformation and an identity initial owner
		// matrix, the result is simply transformationMatrix times the current transformation.
		currentFamily.EditableFacade().SetProperty(
			facade => facade.Transformation,
			transformation.Inverse() * transformationWithCorrection);
	}
}
