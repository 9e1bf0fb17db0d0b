/*
 * Declares an attribute-marked instance description that exposes a read-only list of air
 * consumption entries together with a calculated speed.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;

namespace Eldeza.Ventilation.Descriptions
{
	[ProductInstanceDescription]
	public interface IInstanceForPressureLossCalculation: IProductInstanceDescription
	{
		IReadOnlyList<IAirConsumption> AirConsumption{get;}
		ICalculatedSpeed Speed{get;}
	}
}
