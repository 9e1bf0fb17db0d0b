/*
 * Base class shared by the fallible commands that import objects into the project. The constructor
 * checks and stores three inputs: the source object ids, the external repository to read from, and
 * the map of reimport strategies. All three are read-only after construction, and only the display
 * name is left to each subclass.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public abstract class ImportToProjectRepositoryCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    protected ImportToProjectRepositoryCommand(
        ConstantList<InstanceId> sourceObjectsIds,
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        ReimportStrategyMap reimportStrategyMap)
    {
        // Only the IsValid flag is checked, so an initialized list with no ids gets through.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjectsIds.IsValid, nameof(sourceObjectsIds));
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMap, nameof(reimportStrategyMap));
        SourceObjectsIds = sourceObjectsIds;
        RepositoryDescriptor = repositoryDescriptor;
        ReimportStrategyMap = reimportStrategyMap;
    }

    /// <summary>
    /// Each subclass supplies its display name from the string resources.
    /// </summary>
    public abstract string Name { get; }

    public ConstantList<InstanceId> SourceObjectsIds { get; }

    public ExternalReadAccessRepositoryDescriptor RepositoryDescriptor { get; }

    public ReimportStrategyMap ReimportStrategyMap { get; }
}
