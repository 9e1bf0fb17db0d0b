/*
 * Rejects every construction family as a clone source and accepts any other family without an
 * error text. The rejection message names the construction.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.Resources;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConstructionFamilyChecker : IClonedPredefinedFamilyValidator
{
	public bool CanCloneFamily(
		IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext, IReadOnlyPredefinedFamily newFamily,
		IRepositoryReadAccess connection, ICloneCandidates cloneCandidates, out string? errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(newFamily);

		if(!newFamily.FamilyDescription.IsConstructionFamily())
		{
			// This is not a construction family. There are no requirements.
			errorDescription = null;
			return true;
		}

		// The name comes from the owning product when the family has an owner, and otherwise from
		// the family description's own name.
		var constructionName = GetConstructionName(newFamily);

		// No path lets a construction family pass, and the message is always set when it is
		// rejected.
		errorDescription = Strings.ConstructionMarkerIsNotCloned(constructionName);
		return false;
	}

	private static string GetConstructionName(IReadOnlyPredefinedFamily constructionFamily)
	{
		return constructionFamily.TryGetReadOnlyFamilyOwner(out var owner)
			? owner.AsProduct().GetProductName()
			: constructionFamily.FamilyDescription.Name;
	}
}
