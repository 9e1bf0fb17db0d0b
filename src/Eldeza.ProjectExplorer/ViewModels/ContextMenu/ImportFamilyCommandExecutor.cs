/*
 * Context menu command that asks the repository to import a family into the project. CanExecute
 * and ExecuteAsync both go through one helper that reads the family's cached data. The command is
 * therefore offered and run only for enabled items whose cached family is a program family.
 * Running it sends one import command built from the facade id.
 */
using Eldeza.ContextMenu;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Eldeza.RepositoryCommands.Client;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using Eldeza.Windows.Input.TreeViewItem;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.ProjectExplorer.ViewModels.ContextMenu;

[ContextMenuCommand(typeof(ImportFamilyCommandDescriptor), typeof(IProjectLifetimeTag))]
public sealed class ImportFamilyCommandExecutor : SingleObjectContextMenuCommandExecutor<FamilyTreeItem>, IFamilyContextMenuCommandExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;

    public ImportFamilyCommandExecutor(IConcurrentRepositoryCommandsClient commandsClient)
    {
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
    }

    protected override bool CanExecute(FamilyTreeItem item)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The data itself is discarded here, and only the yes or no answer decides whether the
        // entry is offered.
        return GetFamilyDataIfCanExecute(item, out _);
    }

    protected override Task ExecuteAsync(FamilyTreeItem item, [AllowNull] Window parent)
    {
        Guard.ThrowIf.Argument.IsNull(item);

        // The check is repeated at run time instead of relying on the earlier CanExecute. If it
        // now fails, the method sends nothing and returns a completed task.
        if (!GetFamilyDataIfCanExecute(item, out IFamilyFacadeData? data))
            return Task.CompletedTask;

        _commandsClient.SendCommand(new ImportProgramOptionToProjectCommand(data.FacadeId));

        return Task.CompletedTask;
    }

    /// <summary>
    /// Succeeds only when the cache already holds data, the item is enabled and the family is a
    /// program family, one the project can import; otherwise the out value is null.
    /// </summary>
    private static bool GetFamilyDataIfCanExecute(
        FamilyTreeItem item,
        [MaybeNullWhen(false)] out IFamilyFacadeData facadeData)
    {
        if (item.FamilyDataCache.TryGetData(out IFamilyFacadeData? data)
            && item.IsEnabled
            && data.Type == FamilyType.Program)
        {
            facadeData = data;
            return true;
        }

        facadeData = null;

        return false;
    }
}
