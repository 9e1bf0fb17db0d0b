/*
 * Maps a views cloning status to an allow-or-deny answer for view-bound families. When it denies,
 * it supplies a localized reason naming the family.
 */
using System;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Resources;

namespace Eldeza.ServerUtils.CloningPreprocessing.SourcesValidation;

internal static class ViewFamilyCloningRule
{
	public static bool CanCloneIntoSameView(ViewsCloningContext viewCloningContext,
		IReadOnlyPredefinedFamily family, out string? errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(viewCloningContext);
		Guard.ThrowIf.Argument.IsNull(family);

		switch(viewCloningContext.ViewsStatus)
		{
			case ViewsCloningContextStatus.ViewsAreNotAvailable:
				errorDescription = Strings.ViewInfoIsNotAvailable(family.FamilyDescription.Name);
				return false;
			case ViewsCloningContextStatus.ViewsAreNotSame:
				errorDescription = Strings.ViewFamilyCannotBeClonedToAnotherView(family.FamilyDescription.Name);
				return false;
			case ViewsCloningContextStatus.ViewsAreSame:
				errorDescription = null;
				return true;
			// Any status outside the three handled ones, such as an undefined value cast to the
			// enum, throws instead of returning an answer.
			default:
				throw new ArgumentOutOfRangeException(nameof(viewCloningContext),
					"Unexpected result returned from ViewsStatus");
		}
	}
}
