/*
 * Adapts a descriptor and an executor into one context-menu command. Identity, location, name and
 * icon come from the descriptor, while enabling and running are handed to the executor. Before
 * each execution, every registered suppressor is asked to suppress commands. The executor runs
 * only after all of those requests have completed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Eldeza.Project;
using Prisarix.Common.Guard;
using System.Linq;using System.Threading.Tasks;
using System.ComponentModel;

namespace Eldeza.ContextMenu;

[NoConcurrentPrefixValidate]
internal sealed class ContextMenuCommand<T,TExecutor, TDescriptor> : IContextMenuCommand<T> where T : class where TExecutor: IContextMenuCommandExecutor<T> where TDescriptor : IContextMenuCommandDescriptor<T>
{
    private readonly IReadOnlyList<IProjectRelatedDocumentLockingCommandsSuppressor> _commandsSuppressors;

    public ContextMenuCommand(TDescriptor descriptor, TExecutor executor, IReadOnlyList<IProjectRelatedDocumentLockingCommandsSuppressor> commandsSuppressors)
    {
        Guard.ThrowIf.Argument.IsNull(commandsSuppressors, nameof(commandsSuppressors));
        Guard.ThrowIf.Argument.IsNull(executor, nameof(executor));
        Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));

        Descriptor = descriptor;
        Executor = executor;

        _commandsSuppressors = commandsSuppressors;
    }

    private IContextMenuCommandDescriptor<T> Descriptor { get; }
    private IContextMenuCommandExecutor<T> Executor { get; }

    [Localizable(false)]
    public string Id => Descriptor.Id;
    public ILocation Location => Descriptor.Location;
    public string Name => Descriptor.Name;
    public Bitmap? Icon => Descriptor.Icon;

    public bool CanExecute(IReadOnlyList<T> items)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));
        return Executor.CanExecute(items);
    }

    public async Task ExecuteAsync(IReadOnlyList<T> items, Window? parent)
    {
        Guard.ThrowIf.Argument.IsNull(items, nameof(items));

        // All suppressors run at the same time and must finish first; if any of them fails,
        // WhenAll faults and the executor is not run. ConfigureAwait(true) resumes on the caller's
        // captured context before the executor is started.
        await Task.WhenAll(_commandsSuppressors.Select(suppressor => suppressor.TrySuppressCommandsAsync())).ConfigureAwait(true);
        await Executor.ExecuteAsync(items, parent).ConfigureAwait(false);
    }

}
