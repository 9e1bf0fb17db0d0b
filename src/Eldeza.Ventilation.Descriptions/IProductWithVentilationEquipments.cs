/*
 * Declares a product-level description that exposes a read-only list of ventilation equipment for
 * calculations plus the product name, the same two member types the instance-level tree-build
 * interface carries.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;

namespace Eldeza.Ventilation.Descriptions
{
	[ProductDescription]
	public interface IProductWithVentilationEquipments: IProductDescription
	{
		IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipments{get;}
		IProductName Name{get;}
	}
}
