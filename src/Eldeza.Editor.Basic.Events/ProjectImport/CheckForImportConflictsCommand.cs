/*
 * Holds the inputs for a fallible repository command that yields a constant list of imported
 * relation tree nodes with conflicts. The inputs are the ids of the source objects and the
 * external repository to read them from. The constructor checks both inputs, and the properties
 * never change afterwards.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public sealed class CheckForImportConflictsCommand :
    IFallibleRepositoryCommand<ConstantList<ImportedObjectRelationsTreeNodeWithConflicts>>
{
    public CheckForImportConflictsCommand(
        ConstantList<InstanceId> sourceObjectsIds,
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor)
    {
        // The guard receives only the IsValid flag, so the number of ids in the list is not
        // checked here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjectsIds.IsValid, nameof(sourceObjectsIds));
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
        RepositoryDescriptor = repositoryDescriptor;
        SourceObjectsIds = sourceObjectsIds;
    }

    public string Name => Resources.Strings.CheckForImportConflictsCommand;
    public ExternalReadAccessRepositoryDescriptor RepositoryDescriptor { get; }
    public ConstantList<InstanceId> SourceObjectsIds { get; }
}
