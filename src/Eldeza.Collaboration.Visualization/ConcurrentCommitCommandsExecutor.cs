/*
 * Runs merge and checkout of a single commit through the repository commands client and reports
 * the outcome through the caller's string callback: an empty string on success, formatted error
 * text on failure. After either outcome it publishes a CheckoutEventArgs so that subscribers can
 * refresh. Checkout first consults the local changes data and does nothing at all when any
 * uncommitted transactions exist. One instance is shared per project lifetime scope.
 */
using Eldeza.Collaboration.Events;
using Eldeza.Collaboration.Visualization.Resources;
using Eldeza.Collaboration.VCS;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.RepositoryCommands.VCS;
using Eldeza.RepositoryCommands.VCS.Merge;

namespace Eldeza.Collaboration.Visualization;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentCommitCommandsExecutor : IConcurrentCommitCommandsExecutor
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentClientRepository _clientRepository;

    public ConcurrentCommitCommandsExecutor(
        IConcurrentRepositoryCommandsClient commandsClient,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentClientRepository clientRepository)
    {
        Guard.ThrowIf.Argument.IsNull(clientRepository);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(commandsClient);

        _commandsClient = commandsClient;
        _eventPublisher = eventPublisher;
        _clientRepository = clientRepository;
    }

    /// <summary>
    /// Merge does not consult CanCheckout. It counts as a success only when the output is a bool
    /// and that bool is true; any other output, or false, reports the merge error text.
    /// </summary>
    public async Task MergeCommitAsync(CommitId commitId, Action<string> errorStringAction)
    {
        Guard.ThrowIf.Argument.IsNull(errorStringAction);
        Guard.ThrowIf.Argument.IsNull(commitId);

        // ConfigureAwait(true) resumes on the captured context, so the callback and the publish
        // run there rather than on a pool thread.
        var result = await _commandsClient.ExecuteCommandAsync(new OldMergeCommand(commitId)).ConfigureAwait(true);
        if (result.TryGetOutput(out bool merged) && merged)
        {
            errorStringAction(string.Empty);
        }
        else
        {
            errorStringAction(Strings.OperationError(Strings.Merge));
        }

        // This is published after both success and failure, so listeners refresh even when the
        // merge failed.
        _eventPublisher.Publish(typeof(object), new CheckoutEventArgs());
    }

    /// <summary>
    /// For example, two uncommitted transactions give false, and zero give true.
    /// </summary>
    public bool CanCheckout() =>
        _clientRepository.GetVCSLocalChangesData().UncommittedTransactions.Count == 0;

    public async Task CheckoutCommitAsync(CommitId commitId, Action<string> errorStringAction)
    {
        Guard.ThrowIf.Argument.IsNull(errorStringAction);
        Guard.ThrowIf.Argument.IsNull(commitId);

        // This returns silently: no callback and no event, so any error text already shown to the
        // caller stays unchanged.
        if (!CanCheckout())
        {
            return;
        }

        var result = await _commandsClient.ExecuteCommandAsync(new CheckoutCommand(commitId)).ConfigureAwait(true);
        // Any EmptyOutput result is treated as a successful checkout.
        if (result.TryGetOutput(out EmptyOutput _))
        {
            errorStringAction(string.Empty);
        }
        else
        {
            errorStringAction(Strings.OperationError(Strings.Checkout));
        }

        _eventPublisher.Publish(typeof(object), new CheckoutEventArgs());
    }
}
