/*
 * Offers ELDEZA_ADD_LEADER in the drawing's context menu. It does so only when exactly one object
 * is selected and that object resolves, at any nesting level, to a product instance view
 * representation. Otherwise the method yields nothing. Because it is an iterator, no work,
 * including the guard, runs until the result is enumerated.
 */
namespace Eldeza.CadProjectDemo.Commands.Leaders;

/// <inheritdoc />
[Eldeza.CadContextMenu.Attributes.MenuCommandBuilder]
internal sealed class AddLeaderCadCommandBuilder : Eldeza.CadContextMenu.ICommandBuilder
{
    /// <inheritdoc />
    public string Name => nameof(AddLeaderCadCommandBuilder);

    /// <inheritdoc />
    public System.Collections.Generic.IEnumerable<Eldeza.CadContextMenu.MenuCommand>? GetSupportedContextMenuCommands(
        Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadContextMenu.ObjectSelectionItem> objectSelectionItems,
        Eldeza.CadContextMenu.MenuCommandDocumentParameters parameters)
    {
        // Rejects a default, uninitialized ConstantList before Count and the indexer are used.
        // Since this is an iterator, the check runs on first enumeration and not at the call.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid, nameof(objectSelectionItems));

        if (this.Support(objectSelectionItems))
        {
            // The name matches the one registered by AddLeaderCadCommand's attribute.
            yield return new Eldeza.CadContextMenu.MenuCommand("ELDEZA_ADD_LEADER", Eldeza.Editor.Basic.Events.Resources.Strings.AddLeader);
        }
    }

    private bool Support(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.CadContextMenu.ObjectSelectionItem> objectSelectionItems)
    {
        //we need only one productInstance
        if (objectSelectionItems.Count != 1)
        {
            // Both an empty selection and a selection of several objects hide the menu item.
            return false;
        }

        return Eldeza.CadCommands.Utils.SelectionUtils.TryGetSingleAnyLevelViewRepresentation<Eldeza.CadViewDocuments.ProductInstanceViewRepresentation>(
            objectSelectionItems[0],
            out _);
    }
}
