using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Bim.Descriptions;

/// <summary>
/// Product shape holding the register templates of reference and attached documents.
/// </summary>
[ProductDescription]
public interface IReferenceAndAttachedDocumentsRegisterTemplatesProductDescription : IProductDescription
{
    IReferenceAndAttachedDocumentsRegisterTemplates Templates { get; }
}
