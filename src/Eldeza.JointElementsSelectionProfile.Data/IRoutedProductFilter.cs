using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// Фильтр изделий, которые можно использовать при прокладке трассы.
/// </summary>
public interface IRoutedProductFilter
{
	/// <summary>
	/// Проверяет, что изделие проходит фильтр.
	/// </summary>
	bool IsProductAllowed(ProductId productId);
}
