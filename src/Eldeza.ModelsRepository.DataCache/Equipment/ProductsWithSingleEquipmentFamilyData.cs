using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Equipment
{
	/// <summary>
	///     Данные о продуктах с единственным семейством оборудования.
	/// </summary>
	public sealed class ProductsWithSingleEquipmentFamilyData : IProductsWithSingleEquipmentFamilyData
	{
		/// <summary>
		///     Инициализирует новый экземпляр класса
		///     <see cref="ProductsWithSingleEquipmentFamilyData" />.
		/// </summary>
		/// <param name="equipmentByProduct">
		///     Оборудование, аггрегированное по компонентам.
		/// </param>
		public ProductsWithSingleEquipmentFamilyData(
			ConstantDictionary<RepositoryObjectId, IEquipment> equipmentByProduct)
		{
			// ConstantDictionary is a struct, so a default instance cannot be caught by a null
			// check; IsValid is false for it and the guard throws.
			Guard.ThrowIf.Argument.IsStructNotInitialized(equipmentByProduct.IsValid, nameof(equipmentByProduct));

			// An initialized but empty dictionary passes the guard and means no product has a
			// single equipment family.
			this.EquipmentByProduct = equipmentByProduct;
		}

		/// <summary>
		///     Получает оборудование, аггрегированное по компонентам.
		/// </summary>
		public ConstantDictionary<RepositoryObjectId, IEquipment> EquipmentByProduct { get; }
	}
}
