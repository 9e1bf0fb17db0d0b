/*
 * Declares a view description that extends the space DWG view description with an Absence-wrapped
 * documentation sheet member.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.Descriptions;

[ViewDescription]
public interface INotDocumentationSheetSpaceDwgViewDescription : ISpaceDwgViewDescription, IViewDescription
{
    Absence<IDocumentationSheet> DocumentationSheetAbsence { get; }
}
