/*
 * Imports the chosen source objects from an external repository into the project, and adds no
 * inputs of its own. The ids, the descriptor and the reimport strategy map are all stored by the
 * base class.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public sealed class ImportCustomOptionsToProjectCommand : ImportToProjectRepositoryCommand
{
    public ImportCustomOptionsToProjectCommand(
        ConstantList<InstanceId> sourceObjectsIds,
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        ReimportStrategyMap reimportStrategyMap) : base(sourceObjectsIds, repositoryDescriptor, reimportStrategyMap)
    {
        // These checks repeat the ones the base constructor has already run on the same three
        // arguments.
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjectsIds.IsValid, nameof(sourceObjectsIds));
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMap, nameof(reimportStrategyMap));
    }

    public override string Name => Resources.Strings.ImportCustomOptionsToProjectCommand;
}
