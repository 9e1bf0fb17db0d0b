using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// 	Информация о продукте, которая возвращается, когда запрашиваются совместимые для элемента присоединения оборудования
/// </summary>
public sealed class JointElementProductInfo
{
	/// <summary>
	/// A null productName is rejected, but Series may be null.
	/// </summary>
	public JointElementProductInfo(
		ProductId productId, 
		string productName, 
		string? series)
	{
		Guard.ThrowIf.Argument.IsNull(productName, nameof(productName));
		
		ProductId = productId;
		ProductName = productName;
		Series = series;
	}
	
	
	public ProductId ProductId { get; }

	public string ProductName { get; }

	public string? Series { get; }
}
