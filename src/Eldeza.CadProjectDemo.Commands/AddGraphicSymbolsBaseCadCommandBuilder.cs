using System.Collections.Generic;
using Eldeza.CadContextMenu;
using Eldeza.CadViewDocuments;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Base of the context menu entries that add graphic symbols: the entry is offered on a view's
/// drawing when some selected item holds a product instance that can take a symbol there.
/// </summary>
internal abstract class AddGraphicSymbolsBaseCadCommandBuilder : ICommandBuilder
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;

    protected AddGraphicSymbolsBaseCadCommandBuilder(IConcurrentReadOnlyDwgViewDocumentContainer documentContainer)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));

        _documentContainer = documentContainer;
    }

    public abstract string Name { get; }

    protected abstract string Label { get; }

    protected abstract string CadCommandName { get; }

    public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(ConstantList<ObjectSelectionItem> objectSelectionItems,
        MenuCommandDocumentParameters parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid);

        if (!_documentContainer.TryGetViewId(parameters.DwgId, out var viewId))
        {
            yield break;
        }

        foreach (var objectSelectionItem in objectSelectionItems)
        {
            if (IsAnyValidProductInstanceViewRepresentation(objectSelectionItem, viewId))
            {
                yield return new MenuCommand(CadCommandName, Label);
                yield break;
            }
        }
    }

    /// <summary>
    /// True when the item holds a product instance of the view that can take a graphic symbol.
    /// </summary>
    protected abstract bool IsAnyValidProductInstanceViewRepresentation(ObjectSelectionItem objectSelectionItem, ViewId viewId);
}
