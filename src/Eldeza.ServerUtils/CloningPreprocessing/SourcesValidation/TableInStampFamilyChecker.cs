/*
 * Rejects stamp table parts outright and allows table-in-stamp families only when the source and
 * target views are the same. Other families pass.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TableInStampFamilyChecker : IClonedPredefinedFamilyValidator
{
	public bool CanCloneFamily(
		IReadOnlyProduct destinationProduct, ViewsCloningContext viewCloningContext, IReadOnlyPredefinedFamily newFamily,
		IRepositoryReadAccess connection, ICloneCandidates cloneCandidates, out string? errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(viewCloningContext);
		Guard.ThrowIf.Argument.IsNull(newFamily);

		errorDescription = null;

		// This rejection leaves errorDescription null, so the caller gets no message for it.
		if(FamilyByTemplateIdProvider.IsFamilyByTableStampPart(newFamily.Id))
		{
			return false;
		}

		// For table-in-stamp families, any message comes from ViewFamilyCloningRule.
		return !newFamily.FamilyDescription.FamilyType.IsAssignableTo<ITableInStamp>()
			|| ViewFamilyCloningRule.CanCloneIntoSameView(viewCloningContext, newFamily, out errorDescription);
	}
}
