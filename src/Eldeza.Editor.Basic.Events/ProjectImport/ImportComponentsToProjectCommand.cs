/*
 * Imports the chosen source objects from an external repository into the project. The shared
 * import base stores the ids, the repository descriptor and the reimport strategy map. This
 * command adds the graphic symbol skip parameters.
 */
using Eldeza.Cloning.Data;
using Eldeza.GraphicSymbol;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.ProjectImport;

public sealed class ImportComponentsToProjectCommand : ImportToProjectRepositoryCommand
{
    public ImportComponentsToProjectCommand(
        ConstantList<InstanceId> sourceObjectsIds,
        ExternalReadAccessRepositoryDescriptor repositoryDescriptor,
        GraphicSymbolSkipParameters graphicSymbolSkipParameters,
        ReimportStrategyMap reimportStrategyMap) : base(sourceObjectsIds, repositoryDescriptor, reimportStrategyMap)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceObjectsIds.IsValid, nameof(sourceObjectsIds));
        Guard.ThrowIf.Argument.IsNull(repositoryDescriptor, nameof(repositoryDescriptor));
        Guard.ThrowIf.Argument.IsNull(graphicSymbolSkipParameters, nameof(graphicSymbolSkipParameters));
        Guard.ThrowIf.Argument.IsNull(reimportStrategyMap, nameof(reimportStrategyMap));
        // This is the only state the subclass adds, and it cannot change after construction.
        GraphicSymbolSkipParameters = graphicSymbolSkipParameters;
    }

    public override string Name => Resources.Strings.ImportComponentsToProjectCommand;
    public GraphicSymbolSkipParameters GraphicSymbolSkipParameters { get; }
}
