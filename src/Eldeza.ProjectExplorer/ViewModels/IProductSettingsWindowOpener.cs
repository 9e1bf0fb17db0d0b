using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ProjectExplorer.ViewModels;

/// <summary>
/// Opens the product settings window of a product.
/// </summary>
public interface IProductSettingsWindowOpener
{
	/// <summary>
	/// Shows the modal settings window of <paramref name="productId"/>, whose families are shown and removed as
	/// <paramref name="familyDataAccessibilityProvider"/> allows.
	/// </summary>
	Task OpenAsync(ProductId productId, IFamilyDataAccessibilityProvider familyDataAccessibilityProvider, string windowTitle, string configurationHeader);
}
