/*
 * Allows documentation register families to be cloned only when the source view's model id equals
 * the destination product's model id. All other families pass without an error text.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ServerUtils.Resources;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DocumentationRegisterSetChecker : IClonedPredefinedFamilyValidator
{
	public bool CanCloneFamily(
		IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext,
		IReadOnlyPredefinedFamily newFamily, IRepositoryReadAccess connection, ICloneCandidates cloneCandidates,
		out string? errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(destinationProduct);
		Guard.ThrowIf.Argument.IsNull(viewCloningContext);
		Guard.ThrowIf.Argument.IsNull(newFamily);

		// A null source view makes the left side null, so a register family then passes only if
		// the destination's model id is also null.
		if(!newFamily.FamilyDescription.FamilyType.IsAssignableTo<IDocumentationRegister>()
			|| viewCloningContext.SourceView?.Id.ModelId == destinationProduct.Id.ModelId)
		{
			errorDescription = null;
			return true;
		}

		errorDescription = Strings.ObjectCanBeClonedOnlyToOwnDocumentationSet(newFamily.FamilyDescription.Name);
		return false;
	}
}
