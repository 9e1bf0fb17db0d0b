/*
 * Answers a read-only query that analyzes the constructions of an IFC model before it is imported
 * into a destination or used to update an existing IFC project. When the command names a
 * destination product, that product is resolved from the repository. Otherwise the handler checks
 * whether the file may update the named IFC project. Separately, it looks up the first aggregating
 * product already holding the imported IFC project, if any. A spatial tree is then built from the
 * project DTO without the excluded types, analyzed against the optional destination and
 * aggregating products, and mapped into the returned analysis.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Import.Commands;
using Eldeza.Import.Commands.IfcModelConstructions;
using Eldeza.Import.CommandHandlers.IfcConstructions;
using Eldeza.IfcStructureBuilding;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Import.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAnalyzeIfcModelConstructionsCommandHandler : ConcurrentFallibleReadCommandHandler<IfcModelConstructionAnalysis, AnalyzeIfcModelConstructionsCommand>
{
    private readonly IConcurrentIfcSpatialTreeBuilder _spatialTreeBuilder;
    private readonly IConcurrentIfcModelConstructionsAnalyzer _constructionsAnalyzer;

    public ConcurrentAnalyzeIfcModelConstructionsCommandHandler(
        IConcurrentRepository concurrentRepository,
        IConcurrentIfcSpatialTreeBuilder spatialTreeBuilder,
        IConcurrentIfcModelConstructionsAnalyzer constructionsAnalyzer)
        : base(concurrentRepository)
    {
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);
        Guard.ThrowIf.Argument.IsNull(spatialTreeBuilder);
        Guard.ThrowIf.Argument.IsNull(constructionsAnalyzer);
            
        _spatialTreeBuilder = spatialTreeBuilder;
        _constructionsAnalyzer = constructionsAnalyzer;
    }

    protected override bool TryExecute(AnalyzeIfcModelConstructionsCommand command, IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out IfcModelConstructionAnalysis output, [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        Guard.ThrowIf.Argument.IsNull(command);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        var importIfcModelInfo = command.ImportIfcModelInfo;
        // Stays None in the update case, so the analyzer sees no destination there.
        var destinationProduct = Optional<IReadOnlyProduct>.None;
        if(command.TryGetDestinationProduct(out var destinationProductId))
        {
            // A destination id that does not resolve fails the whole analysis with a single access
            // error.
            if(!readAccess.TryGetProduct(destinationProductId, out var product))
            {
                output = null;
                errorMessages = new[] { Eldeza.RepositoryCommands.Base.Resources.Strings.CannotAccessProduct };
                return false;
            }

            destinationProduct = new Optional<IReadOnlyProduct>(product);
        }
        else
        {
            Guard.ThrowIf.Invariant.Failed(command.TryGetUpdatedIfcProject(out var updatedIfcProjectId), "The constructions are analyzed either for the import into a destination or for the update of an IFC model");
            // On refusal, errorMessages keeps what CanUpdateFromFile reported and no analysis is
            // produced.
            if(!IfcModelAggregatingProducts.CanUpdateFromFile(importIfcModelInfo, updatedIfcProjectId, out errorMessages))
            {
                output = null;
                return false;
            }
        }

        // This lookup runs in both cases. A missing project id or no matching product yields None,
        // not an error.
        var aggregatingProduct = TryGetAggregatingProduct(readAccess, importIfcModelInfo, out var foundAggregatingProduct)
            ? new Optional<IReadOnlyProduct>(foundAggregatingProduct)
            : Optional<IReadOnlyProduct>.None;

        var source = _spatialTreeBuilder.Build(importIfcModelInfo.IfcProjectDto, importIfcModelInfo.ImportParameters.ExcludedTypes);
        var analysis = _constructionsAnalyzer.Analyze(source, destinationProduct, aggregatingProduct, readAccess);
        output = IfcModelConstructionAnalysisMapper.Map(source, analysis);

        errorMessages = null;
        return true;
    }

    private static bool TryGetAggregatingProduct(IRepositoryReadAccess readAccess, ImportIfcModelInfo importIfcModelInfo, [MaybeNullWhen(false)] out IReadOnlyProduct aggregatingProduct)
    {
        // Without an IFC project id in the import info there is nothing to match against, so there
        // is no aggregating product.
        if(!IfcModelAggregatingProducts.TryGetIfcProjectId(importIfcModelInfo, out var importedIfcProjectId))
        {
            aggregatingProduct = null;
            return false;
        }

        return IfcModelAggregatingProducts.TryGetFirstAggregatingProductForProject(readAccess, importedIfcProjectId, out aggregatingProduct);
    }
}
