/*
 * Defines the field keys under which product data is stored. Three of them refer to collections of
 * data references and four to single values. Each key wraps a fixed string name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products
{
	public static class ProductDataFieldIds
	{
		/// <summary>
		/// The member name differs from its key: ProductInstances is stored under
		/// "NestedInstances".
		/// </summary>
		public static readonly DataReferenceCollectionFieldId ProductInstances = new DataReferenceCollectionFieldId("NestedInstances");

		/// <summary>
		/// This same instance is reused as ProductInstanceDataFieldIds.Families.
		/// </summary>
		public static readonly DataReferenceCollectionFieldId Families = new DataReferenceCollectionFieldId("FamilyInstances");

		public static readonly DataReferenceCollectionFieldId Views = new DataReferenceCollectionFieldId("ModelViews");

		public static readonly DataValueFieldId ProductName = new DataValueFieldId("ProductName");

		public static readonly DataValueFieldId ProductCode = new DataValueFieldId("ProductCode");

		public static readonly DataValueFieldId Manufacturer = new DataValueFieldId("Manufacturer");

		public static readonly DataValueFieldId ExclusiveProduct = new DataValueFieldId("ExclusiveProduct");
	}
}
