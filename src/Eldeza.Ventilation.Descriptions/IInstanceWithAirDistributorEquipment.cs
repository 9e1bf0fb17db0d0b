/*
 * Declares an instance description with a single member, air distributor equipment, which is
 * wrapped in Presence rather than exposed as a plain nullable reference.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Ventilation.Descriptions
{
	[ProductInstanceDescription]
	public interface IInstanceWithAirDistributorEquipment: IProductInstanceDescription
	{
		Presence<IAirDistributorEquipment> AirDistributorEquipment{get;}
	}
}
