/*
 * Carries the id of the documentation set chosen in the menu through to the CAD command.
 */
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadProjectDemo.Commands.Documentation
{
    public sealed record AddDocumentationRegisterCadCommandParameters(ModelId DocumentationSetId) : IMenuCommandParameters;
}
