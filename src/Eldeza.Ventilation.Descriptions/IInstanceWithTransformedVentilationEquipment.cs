/*
 * Declares an instance view that pairs the instance's ventilation equipment list with its global
 * transformation matrix, so both are read from one description of the same instance.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;

namespace Eldeza.Ventilation.Descriptions
{
	[ProductInstanceDescription]
	public interface IInstanceWithTransformedVentilationEquipment: IProductInstanceDescription
	{
		IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment{get;}
		IGlobalTransformationMatrix TransformationMatrix{get;}
	}
}
