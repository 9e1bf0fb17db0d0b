/*
 * Checks whether one product instance can be mapped onto the construction tree of the product that
 * hosts it, and returns the mapping analysis. TryExecute reads the host product from the model of
 * the instance's top object, reads the instance, and asks ConstructionMappingAnalyzer whether it
 * can be mapped. Only after that check does it look for the root construction. The analyzer then
 * receives the facade owner that the check found.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Handlers.Base;
using Guard;
using Resources = Eldeza.Constructions.CommandHandlers.Resources.Strings;

namespace Eldeza.Constructions.CommandHandlers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAnalyzeConstructionMappingCommandHandler
    : ConcurrentFallibleReadCommandHandler<ConstructionMappingAnalysis, AnalyzeConstructionMappingCommand>
{
    #region Public Constructors

    public ConcurrentAnalyzeConstructionMappingCommandHandler(IConcurrentRepository repository)
        : base(repository)
    {
        ThrowIf.Argument.IsNull(repository);
    }

    #endregion

    #region ConcurrentFallibleReadCommandHandler<,> Implementation

    protected override bool TryExecute(
        AnalyzeConstructionMappingCommand command,
        IRepositoryReadAccess readAccess,
        [MaybeNullWhen(false)] out ConstructionMappingAnalysis output,
        [MaybeNullWhen(true)] out IReadOnlyList<string> errorMessages)
    {
        ThrowIf.Argument.IsNull(command);
        ThrowIf.Argument.IsNull(readAccess);

        output = null;

        // The command does not give the host product; it is the product of the model that the
        // instance's top object belongs to.
        ModelId modelId = command.InstanceToMapId.TopObjectId.ModelId;

        if (!ProductsForBindingAndMapping.TryRead(readAccess, modelId, out IReadOnlyProduct? hostProduct,
                out errorMessages))
        {
            return false;
        }

        if (!readAccess.TryGetProductInstance(command.InstanceToMapId, out IReadOnlyProductInstance? instanceToMap))
        {
            errorMessages = [Resources.Strings.CannotAccessInstanceToMap];

            return false;
        }

        // A rejected instance produces error messages built from its rejection reason and instance
        // name, not an analysis.
        if (!ConstructionMappingAnalyzer.CanBeMapped(instanceToMap, out IReadOnlyProductInstance? facadeOwner,
                out string rejectionReason))
        {
            SkippedObjects skipped = new();

            skipped.Add(rejectionReason, instanceToMap.GetProductInstanceName());

            errorMessages = skipped.Describe();

            return false;
        }

        // A host without a root construction is still a success, and the result carries the reason
        // the tree is missing.
        if (!ConstructionNavigation.TryGetRootConstruction(hostProduct, out IReadOnlyProductInstance? rootConstruction))
        {
            ConstructionTreeAbsence absence = ConstructionTreeAbsences.DetermineTreeAbsence(hostProduct);

            output = ConstructionMappingAnalysis.WithoutTree(absence);

            return true;
        }

        ConstructionMappingAnalyzer analyzer = new(readAccess, hostProduct, rootConstruction);

        output = analyzer.Analyze(instanceToMap, facadeOwner);

        return true;
    }

    #endregion
}
