/*
 * Offers menu commands only when every selected object is picked whole, with no subentity paths.
 * Derived builders implement the internal method and receive the selection wrapped in a
 * SelectedCadObjectsCollection.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadContextMenu;

public abstract class CommandBuilderForTopLevelObjectsOnly : ICommandBuilder
{
    public abstract string Name { get; }

    protected abstract IEnumerable<MenuCommand> GetSupportedContextMenuCommandsInternal(SelectedCadObjectsCollection objects);

    public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(ConstantList<ObjectSelectionItem> objectSelectionItems, MenuCommandDocumentParameters parameters)
    {
        // Because this is an iterator method, the guard runs when the result is first enumerated,
        // not when the method is called.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid);
        if (objectSelectionItems.IsEmpty)
        {
            yield break;
        }

        // If any item has a subentity path, nothing is yielded, so a mix of whole objects and
        // subentities gets no commands from this builder.
        if (objectSelectionItems.All(i => i.SubentityPaths.IsEmpty))
        {
            foreach (var cmd in GetSupportedContextMenuCommandsInternal(new SelectedCadObjectsCollection(objectSelectionItems)))
            {
                yield return cmd;
            }
        }
    }
}
