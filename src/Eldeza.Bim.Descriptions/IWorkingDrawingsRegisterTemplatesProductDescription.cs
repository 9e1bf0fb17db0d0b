/*
 * Product shape holding the working drawings register templates, the counterpart of the reference
 * and attached documents register templates shape.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

[ProductDescription]
public interface IWorkingDrawingsRegisterTemplatesProductDescription : IProductDescription
{
    IWorkingDrawingsRegisterTemplates Templates { get; }
}
