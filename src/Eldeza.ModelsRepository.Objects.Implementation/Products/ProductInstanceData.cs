/*
 * Holds a product instance's data: a reference to its product and a transient collection of
 * families. Both fields are created in the constructor under their field ids.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Objects.Implementation.Products
{
	public sealed class ProductInstanceData : RepositoryObjectData
	{
		public ProductInstanceData()
		{
			Product = NewReferenceField<IProduct, IReadOnlyProduct, IConcurrentDataPropertyReferenceCloner<IReadOnlyProduct>>(ProductInstanceDataFieldIds.Product);

			// Unlike Product, this field is created without a cloner type.
			TransientFamilies = NewTransientReferenceCollectionField<IFamily, IReadOnlyFamily>(ProductInstanceDataFieldIds.TransientFamilies);
		}

		public DataReferenceField<IProduct, IReadOnlyProduct> Product { get; }

		public TransientReferenceCollectionField<IFamily, IReadOnlyFamily> TransientFamilies { get; }
	}
}
