/*
 * Declares a standalone interface with no base interface or description attribute. It exposes a
 * Presence of IIfcModelAggregatingProduct, marked with ? so that null is an allowed value.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.Descriptions
{
    public interface IIfcModelAggregatingObjectDescription
    {
        Presence<IIfcModelAggregatingProduct>? IfcModelAggregatingProductPresence { get; }
    }
}
