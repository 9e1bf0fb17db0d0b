using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.Editor.Basic.Reactors.Erasing;

/// <summary>
/// Runs before a family is erased from a view, while it is still there, to clean up what depends on it.
/// </summary>
internal interface IConcurrentFamilyPreEraseHandler
{
	/// <summary>
	/// Handles <paramref name="familyToErase"/> of <paramref name="view"/> before its removal.
	/// </summary>
	void Handle(IProductView view, FamilyId familyToErase);
}
