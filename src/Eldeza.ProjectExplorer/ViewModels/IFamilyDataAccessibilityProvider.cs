using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Tells which of a product's families the product settings may show and remove.
/// </summary>
public interface IFamilyDataAccessibilityProvider
{
	bool IsFamilyDataAccessible(IFamilyFacadeData facadeData);

	bool IsFamilyDataRemovable(IFamilyFacadeData facadeData);
}
