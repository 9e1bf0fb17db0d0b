using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ServerUtils.FamilyTransformationAccessors;

namespace Eldeza.ServerUtils.ClonedFamilyModifiers;

/// <summary>
/// Implementations are chosen by the family base type given through IFamilyAccessor, and they
/// replace the cloned family to suit the destination product.
/// </summary>
interface IClonedFamilyModifier : IFamilyAccessor
{
	/// <summary>
	/// Обработать скопированное семейство.
	/// Обработка заключается в установке скопированного семейства изначально соответствующего семейству-источнику, в другое семейство,
	/// чтобы это семейство было более соответствующее новому контексту - <see cref="destinationProduct"/>.
	/// </summary>
	/// <param name="clonedFamily"> Скопированное семейство. </param>
	/// <param name="destinationProduct"> Новый контекст семейства. </param>
	void ModifyClonedFamily(IPredefinedFamily clonedFamily, IProduct destinationProduct);
}
