/*
 * Contract for a named object that turns a constant list of selected items plus document
 * parameters into the menu commands it supports.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadContextMenu;

public interface ICommandBuilder
{
    /// <summary>
    /// Marked as not to be localized.
    /// </summary>
    [Localizable(false)]
    string Name { get; }

    IEnumerable<MenuCommand> GetSupportedContextMenuCommands(ConstantList<ObjectSelectionItem> objectSelectionItems,
        MenuCommandDocumentParameters parameters);
}
