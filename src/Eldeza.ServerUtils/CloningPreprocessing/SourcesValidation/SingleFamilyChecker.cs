/*
 * Refuses to clone a family marked as single into a product that already contains that family
 * description, reporting SingleFamilyIsNotCloned with its name. Every other case passes with a
 * null errorDescription.
 */
using Eldeza.Container.Helpers;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation
	;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
[ApplyCallLogger]
internal sealed class SingleFamilyChecker : IFamilyCloningValidator
{
	#region Implementation of IFamilyCloningValidator

	public bool CanCloneFamily(IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
								 IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection,
								 ICloneableObjectChecker cloneableObjectChecker, out string errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(destinationProduct,	nameof(destinationProduct));
		Guard.ThrowIf.Argument.IsNull(newFamily,			nameof(newFamily));

		IPredefinedFamilyDescription sourceFamilyDescription = newFamily.PredefinedFamilyDescription;

		// ContainsFamilies is only called when IsSingleFamily is true. Example: a single family
		// cloned into a product lacking it passes, but a second copy is refused.
		if (sourceFamilyDescription.IsSingleFamily &&
			destinationProduct.ContainsFamilies(sourceFamilyDescription))
		{
			errorDescription = Resources.Strings.SingleFamilyIsNotCloned(sourceFamilyDescription.Name);
			return false;
		}

		errorDescription = null;
		return true;
	}

	#endregion
}
