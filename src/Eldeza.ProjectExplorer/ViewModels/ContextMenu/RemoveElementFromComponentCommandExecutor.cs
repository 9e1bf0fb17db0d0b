/*
 * Product structure command that erases selected elements from a component. CanExecute allows a
 * selection only when no id is a product id and every other id has an empty context. ExecuteAsync
 * maps each id to matching erase arguments and sends them all in one erase command.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Product.Gui;
using Eldeza.Product.Gui.ViewModels;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(RemoveElementFromComponentCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class RemoveElementFromComponentCommandExecutor : IProductStructureContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public RemoveElementFromComponentCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        _commandsClient = commandsClient;
    }

    public bool CanExecute(IReadOnlyList<ProductStructureItem> items)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        // All returns true on an empty list. For a family with an empty context plus a product
        // instance with a non-empty context, the second item fails and the result is false.
        return items.All(item => item.Id.GetResultFrom(
            _ => false, 
            id => id.IsContextEmpty, 
            id => id.IsContextEmpty)
        );
    }

    public Task ExecuteAsync(IReadOnlyList<ProductStructureItem> items, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(items);
        // A product id throws InvalidOperationException while the list is built. Instance and
        // family ids map to their own erase argument types.
        var eraseArgs = items.ToConstantList(item => item.Id.GetResultFrom<EraseEventArgs>(
            _ => throw new InvalidOperationException("Product eraising is not allowed"), 
            id => new EraseProductInstanceEventArgs(id), 
            id => new EraseFamilyEventArgs(id)));
        _commandsClient.SendCommand(new EraseObjectsCommand(eraseArgs));
        return Task.CompletedTask;
    }
}
