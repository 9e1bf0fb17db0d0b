/*
 * Declares the field keys for product instance data. Families reuses the product's key object,
 * while TransientFamilies is a transient collection key built from the same "FamilyInstances"
 * name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Products
{
	public static class ProductInstanceDataFieldIds
	{
		public static readonly DataReferenceFieldId Product = new DataReferenceFieldId("Product");

		public static readonly TransientReferenceCollectionFieldId TransientFamilies = new TransientReferenceCollectionFieldId("FamilyInstances");

		public static readonly DataReferenceCollectionFieldId Families = ProductDataFieldIds.Families;
	}
}
