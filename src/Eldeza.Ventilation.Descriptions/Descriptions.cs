/*
 * Declares two attribute-marked description interfaces: a product-level one with a name and
 * nullable checks, and an instance-level one with ventilation equipment, a global transformation
 * matrix, tagged cross-section areas and a name.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.VentilationData;
using System.Collections.Generic;

namespace Eldeza.Ventilation.Descriptions
{
	[ProductDescription]
	public interface IProductWithChecks: IProductDescription
	{
		IProductName Name{get;}
		/// <summary>
		/// Nullable, so consumers must handle products that carry no checks.
		/// </summary>
		IChecks? Checks{get;}
	}

	[ProductInstanceDescription]
	public interface IInstanceForVentilationTreeBuild: IProductInstanceDescription
	{
		IReadOnlyList<IVentilationEquipmentForCalculations> VentilationEquipment{get;}
		IGlobalTransformationMatrix TransformationMatrix{get;}
		ITaggedCrossSectionAreas CrossSectionAreas{get;}
		IProductName Name{get;}
	}
}
