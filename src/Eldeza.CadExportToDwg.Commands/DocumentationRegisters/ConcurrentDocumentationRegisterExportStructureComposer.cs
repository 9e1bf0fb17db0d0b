/*
 * Turns documentation-register fill input into a table render structure for export. It checks that
 * the input is present and passes it unchanged to the register render-structure composer.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.TableView.Render;
using Prisarix.Common.Guard;
using Eldeza.CadExportToDwg.Commands.Tables;

namespace Eldeza.CadExportToDwg.Commands.DocumentationRegisters;

/// <summary>
/// One instance is shared within each lifetime scope matching the project tag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDocumentationRegisterExportStructureComposer : IConcurrentTableExportStructureComposer<DocumentationRegisterFillInput>
{
	private readonly IConcurrentDocumentationRegisterRenderStructureComposer _registerComposer;
	public ConcurrentDocumentationRegisterExportStructureComposer(IConcurrentDocumentationRegisterRenderStructureComposer registerComposer)
	{
		ThrowIf.Argument.IsNull(registerComposer);
		_registerComposer = registerComposer;
	}

	public TableRenderStructure Compose(DocumentationRegisterFillInput input)
	{
		// Rejects a null input here, before the inner composer is reached.
		ThrowIf.Argument.IsNull(input);
		return _registerComposer.Compose(input);
	}	
}
