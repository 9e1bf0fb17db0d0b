/*
 * Finds out whether imported instances conflict with a repository and, if so, asks for a reimport
 * strategy. A conflict-check command is sent through the repository commands client. If that
 * command yields no nodes, the result is either a success with no map or a failure built from the
 * errors. Otherwise, the imported nodes go to the strategy requester, and a null answer becomes an
 * empty Optional. Only argument checks throw, so each outcome from the command comes back inside
 * Fallible.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Editor.Basic.Events.ProjectImport;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadCommands.Common;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ReimportStrategyMapProvider : IReimportStrategyMapProvider
{
    private readonly IConcurrentRepositoryCommandsClient _commandsClient;
    private readonly IReimportStrategyRequester _reimportStrategyRequester;

    public ReimportStrategyMapProvider(
        IConcurrentRepositoryCommandsClient commandsClient,
        IReimportStrategyRequester reimportStrategyRequester)
    {
        Guard.ThrowIf.Argument.IsNull(reimportStrategyRequester, nameof(reimportStrategyRequester));
        Guard.ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));

        _commandsClient = commandsClient;
        _reimportStrategyRequester = reimportStrategyRequester;
    }

    public async CadTask<Fallible<Optional<ReimportStrategyMap>>> ProvideAsync(
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        ConstantList<InstanceId> importedIds)
    {
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
        // A default-constructed ConstantList has IsValid false and is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(importedIds.IsValid, nameof(importedIds));

        var output = await _commandsClient
            .ExecuteCommandAsync(new CheckForImportConflictsCommand(importedIds, repositoryDescriptor))
            .ContinueOnCadThread();

        // A false result means there are no imported nodes to use. Zero errors means no conflict
        // and a success with no map. For example, two errors "a" and "b" become one failure
        // message, "a" and "b" joined by Environment.NewLine.
        if (!output.TryGetFallibleCommandOutput(out var errors, out var importedNodes))
        {
            return errors.Count == 0
                ? Fallible<Optional<ReimportStrategyMap>>.Success(Optional<ReimportStrategyMap>.None)
                : Fallible<Optional<ReimportStrategyMap>>.Failure(string.Join(Environment.NewLine, errors));
        }

        // A null return from the requester is mapped to None below, still as a success.
        var strategyMap = _reimportStrategyRequester.TryRequestReimportStrategyMap(importedNodes);

        return Fallible<Optional<ReimportStrategyMap>>.Success(strategyMap is null
            ? Optional<ReimportStrategyMap>.None
            : new Optional<ReimportStrategyMap>(strategyMap));
    }
}
