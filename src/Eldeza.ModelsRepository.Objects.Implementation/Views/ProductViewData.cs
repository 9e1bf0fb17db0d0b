/*
 * Base data for product views, holding one reference collection of families that is cloned through
 * the concurrent family cloner type. Its constructor is protected, so only derived types can
 * create it.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Views;

namespace Eldeza.ModelsRepository.Objects.Implementation.Views;

public class ProductViewData : RepositoryObjectData
{
	protected ProductViewData() => Families = NewReferenceCollectionField<IFamily, IReadOnlyFamily, IConcurrentDataPropertyReferenceCloner<IReadOnlyFamily>>(ProductViewDataFieldIds.Families);

	public DataReferenceCollectionField<IFamily, IReadOnlyFamily> Families { get; }
}
