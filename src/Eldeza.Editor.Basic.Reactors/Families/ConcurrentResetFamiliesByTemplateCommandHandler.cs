/*
 * Resets template-driven properties of predefined families (leaders, graphic symbols and stamp
 * parts) in one repository transaction. The abstract base takes the three id lists from the
 * command and looks each id up as a predefined family. It views each found family as the matching
 * facade type and passes it to one of three abstract reset hooks. The sealed subclass implements
 * these hooks by calling one resetter per family kind with a position reset strategy type. The
 * base therefore decides which families are visited and in what order, while the subclass decides
 * which properties are reset.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.IfcMapping;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Reactors.Families;

/// <summary>
/// Any command type exposing FamiliesToReset can be handled. A derived handler only supplies the
/// three hooks that reset a single family of each kind.
/// </summary>
internal abstract class ConcurrentResetFamiliesByTemplateCommandHandler<TResetCommand>
    : IConcurrentRepositoryCommandHandler
        <EmptyOutput, TResetCommand>
    where TResetCommand : IResetFamiliesByTemplateCommand
{
    private readonly IConcurrentRepository _repository;

    protected ConcurrentResetFamiliesByTemplateCommandHandler(IConcurrentRepository repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));

        _repository = repository;
    }

    public bool TryHandle(TResetCommand input, out EmptyOutput output)
    {
        Guard.ThrowIf.Argument.IsNull(input);

        // Leaders are reset first, then graphic symbols, then stamp parts. All three share this
        // one transaction, so they are committed or lost together.
        var result = _repository.TryExecuteTransaction(
            access =>
            {
                Reset<ILeaderBase>(access, input.FamiliesToReset.LeaderIds,
                    ResetTemplatedLeader);
                Reset<ModelsRepository.BasicData.IGraphicSymbol>(access, input.FamiliesToReset.GraphicSymbolIds,
                    ResetTemplatedGraphicSymbol);
                Reset<IStamp>(access, input.FamiliesToReset.StampPartIds,
                    ResetStampPart);
            }, new TransactionInfo(TransactionDescription.FamilyPropertiesByTemplateReset, TransactionMode.Default));

        // The output is empty and is assigned only after the transaction. The returned value is
        // the transaction's success flag.
        output = default;
        return result;
    }

    /// <summary>
    /// Called inside the transaction, once for each family id that resolves to a predefined family.
    /// </summary>
    protected abstract void ResetTemplatedLeader(
        PredefinedFamily<ILeaderBase> leaderFamily);

    protected abstract void ResetTemplatedGraphicSymbol(
        PredefinedFamily<ModelsRepository.BasicData.IGraphicSymbol> graphicSymbolFamily);

    protected abstract void ResetStampPart(PredefinedFamily<IStamp> stampPartFamily);

    /// <summary>
    /// Ids with no predefined family are skipped without notice, and an empty list does nothing. A
    /// duplicated id resets the same family again.
    /// </summary>
    private static void Reset<TFacade>(RepositoryWriteAccess access,
        ConstantList<FamilyId> familyIds,
        Action<PredefinedFamily<TFacade>> reset)
        where TFacade : class, IPredefinedFamilyFacade
    {
        foreach (var id in familyIds)
        {
            if (access.TryGetPredefinedFamily(id, out var family))
            {
                // The family is handed to the hook as a PredefinedFamily of the facade type chosen
                // by the caller.
                reset(family.AsPredefined<TFacade>());
            }
        }
    }
}

/// <summary>
/// Position-reset variant: each hook picks a strategy type that limits the reset to
/// position-related properties.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentResetPositionForFamiliesByTemplateCommandHandler
    : ConcurrentResetFamiliesByTemplateCommandHandler
        <ResetPositionForFamiliesByTemplateCommand>
{
    /// <summary>
    /// One resetter per family kind, each typed by the facade it works on and injected by the
    /// container.
    /// </summary>
    private readonly IConcurrentFamilyPropertiesResetter<ILeaderBase>
        _leaderPropertiesResetter;

    private readonly IConcurrentFamilyPropertiesResetter<IGraphicSymbol>
        _graphicSymbolPropertiesResetter;

    private readonly IConcurrentFamilyPropertiesResetter<IStamp>
        _stampPartPropertiesResetter;

    public ConcurrentResetPositionForFamiliesByTemplateCommandHandler(
        IConcurrentRepository repository,
        IConcurrentFamilyPropertiesResetter<ILeaderBase> leaderPropertiesResetter,
        IConcurrentFamilyPropertiesResetter<IGraphicSymbol> graphicSymbolPropertiesResetter,
        IConcurrentFamilyPropertiesResetter<IStamp> stampPartPropertiesResetter)
        : base(repository)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(leaderPropertiesResetter,
            nameof(leaderPropertiesResetter));
        Guard.ThrowIf.Argument.IsNull(graphicSymbolPropertiesResetter,
            nameof(graphicSymbolPropertiesResetter));
        Guard.ThrowIf.Argument.IsNull(stampPartPropertiesResetter,
            nameof(stampPartPropertiesResetter));
        
        _leaderPropertiesResetter = leaderPropertiesResetter;
        _graphicSymbolPropertiesResetter = graphicSymbolPropertiesResetter;
        _stampPartPropertiesResetter = stampPartPropertiesResetter;
    }

    protected override void ResetTemplatedLeader(
        PredefinedFamily<ILeaderBase> leaderFamily)
    {
        // The strategy type argument chooses what gets reset. For leaders that covers both
        // position and binding kind.
        _leaderPropertiesResetter.ResetProperties
            <ILeaderPositionAndBindingKindResetStrategy>(leaderFamily);
    }

    protected override void ResetTemplatedGraphicSymbol(
        PredefinedFamily<IGraphicSymbol> graphicSymbolFamily)
    {
        // For graphic symbols only the position strategy is applied.
        _graphicSymbolPropertiesResetter.ResetProperties
            <IGraphicSymbolPositionResetStrategy>(graphicSymbolFamily);
    }

    protected override void ResetStampPart(PredefinedFamily<IStamp> stampPartFamily)
    {
        // Stamp parts get the position strategy rather than a full reset.
        _stampPartPropertiesResetter.ResetProperties
            <IStampPartPositionResetStrategy>(stampPartFamily);
    }
}
