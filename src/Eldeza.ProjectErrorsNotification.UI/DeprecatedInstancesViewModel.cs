/*
 * Backs a notice about deprecated product instances by exposing a message and two commands. The
 * constructor turns each deprecated instance into an erase argument and freezes them into a
 * constant list. One command sends an erase command built from that list, and the other sends a
 * restore command for the deprecated products. Both go through the concurrent repository commands
 * client.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Erasing;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Windows.Input;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ProjectErrorsNotification.UI;

/// <inheritdoc cref="IDeprecatedInstancesViewModel"/>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class DeprecatedInstancesViewModel :
    IDeprecatedInstancesViewModel
{
    public DeprecatedInstancesViewModel(
        IConcurrentRepositoryCommandsClient commandsClient,
        DeprecatedInstancesViewModelParameters parameters,
        string message)
    {
        // A null message or commands client throws here, before any property is set.
        Guard.ThrowIf.Argument.IsNull(message);
        Guard.ThrowIf.Argument.IsNull(commandsClient);
        Message = message;
        // The erase arguments are built once here, before any command runs.
        ConstantList<EraseEventArgs>.Builder eraseArgs = ConstantList.CreateBuilder<EraseEventArgs>(0);
        // Each deprecated instance becomes one EraseProductInstanceEventArgs, upcast so the list
        // holds EraseEventArgs; three instances give a three-item list.
        eraseArgs.AddRange(parameters.DeprecatedInstances.AsEnumerable()
            .Select(i => (EraseEventArgs)new EraseProductInstanceEventArgs(i)));
        ConstantList<EraseEventArgs> eraseList = eraseArgs.MoveToConstant();
        // Removes every instance collected by the notifier in a single command.
        RemoveAllCommand = new DelegateCommand(_ =>
        {
            // The captured list is fixed at construction, so every run erases the same instances.
            commandsClient.SendCommand<EmptyOutput>(new EraseObjectsCommand(eraseList));
        });
        // Restores the products themselves, which leaves their instances in place.
        RestoreAllCommand = new DelegateCommand(_ =>
        {
            // DeprecatedProducts is read from parameters each time the command runs, not at
            // construction.
            commandsClient.SendCommand<EmptyOutput>(new RestoreProductsCommand(parameters.DeprecatedProducts));
        });
    }

    /// <summary>
    /// The command ignores its parameter.
    /// </summary>
    public DelegateCommand RemoveAllCommand { get; }

    public DelegateCommand RestoreAllCommand { get; }

    public string Message { get; }
}
