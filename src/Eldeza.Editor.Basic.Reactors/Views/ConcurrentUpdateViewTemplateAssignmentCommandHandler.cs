/*
 * Adds or removes, on one view, the predefined marker families that exclude listed product
 * instances from leaders or graphic symbols applied by the view template. Assigning removes the
 * existing markers of the chosen kind, and excluding adds the markers that are missing. TryHandle
 * first picks a transaction description from the Assignment flags. Then, inside one write
 * transaction, it looks up the view and calls AssignFamily or ExcludeFamily for each set flag,
 * passing the leader or graphic symbol marker type as the generic argument.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Handlers.Base;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// A command handler for setting graphic symbol or leader
/// to be included or excluded using ViewTemplate options.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentUpdateViewTemplateAssignmentCommandHandler :
    IConcurrentRepositoryCommandHandler<EmptyOutput, UpdateViewTemplateAssignmentCommand>
{
    /// <summary>
    /// Runs each whole assignment update as a single write transaction; set in the constructor.
    /// </summary>
    private readonly IConcurrentRepository _concurrentRepository;

    /// <summary>
    /// Initializes a new instance of the
    /// <see cref="ConcurrentUpdateViewTemplateAssignmentCommandHandler"/> class.
    /// </summary>
    /// <param name="concurrentRepository">The concurrent repository.</param>
    public ConcurrentUpdateViewTemplateAssignmentCommandHandler(
        IConcurrentRepository concurrentRepository)
    {
        // Rejects a null repository before it is stored.
        Guard.ThrowIf.Argument.IsNull(concurrentRepository);

        _concurrentRepository = concurrentRepository;
    }

    /// <inheritdoc />
    public bool TryHandle(
        UpdateViewTemplateAssignmentCommand input,
        [MaybeNullWhen(false)]
        out EmptyOutput output)
    {
        // A null command throws rather than returning false.
        Guard.ThrowIf.Argument.IsNull(input);

        // The output is set up front, because its value does not depend on the transaction
        // outcome.
        output = default;

        // GetTransactionDescription(input) is evaluated before TryExecuteTransaction is called. An
        // unsupported Assignment value therefore throws ArgumentOutOfRangeException before any
        // transaction starts.
        return _concurrentRepository.TryExecuteTransaction(
            writeTransaction =>
            {
                // When the view id does not resolve, the lambda returns without changes, and the
                // handler returns whatever TryExecuteTransaction reports.
                if (!writeTransaction.TryGetProductView(
                        input.ViewId,
                        out var view))
                {
                    return;
                }

                var must = input.Assignment;

                // Each flag is tested on its own. For example, AssignLeader | AssignGraphicSymbol
                // removes both marker kinds in this one transaction, and the assign checks run
                // before the exclude checks.
                if (must.HasFlag(ViewTemplateAssignment.AssignLeader))
                {
                    AssignFamily<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>(
                        view,
                        input);
                }

                if (must.HasFlag(ViewTemplateAssignment.ExcludeLeader))
                {
                    ExcludeFamily<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>(
                        view,
                        input);
                }

                if (must.HasFlag(ViewTemplateAssignment.AssignGraphicSymbol))
                {
                    AssignFamily<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>(
                        view,
                        input);
                }

                if (must.HasFlag(ViewTemplateAssignment.ExcludeGraphicSymbol))
                {
                    ExcludeFamily<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>(
                        view,
                        input);
                }
            },
            GetTransactionDescription(input));
    }

    /// <summary>
    /// Removes the TExcludeFamily markers of the listed product instances from the view, so the
    /// template applies to them again.
    /// </summary>
    private static void AssignFamily<TExcludeFamily>(
        IProductView view,
        UpdateViewTemplateAssignmentCommand input)
        where TExcludeFamily :
        class,
        IPredefinedFamilyFacade,
        IMultipleFamilyFacade,
        IProductInstanceExcludeFromApplyingFamilyByViewTemplate
    {
        // Indexes the existing markers by product instance. ToDictionary throws ArgumentException
        // if two markers share an id, so the view must hold at most one marker per instance for
        // each type.
        var dict = view
            .GetPredefinedFacades<TExcludeFamily>()
            .ToDictionary(
                f => f.ProductInstanceId,
                f => f);

        foreach (ProductInstanceId productInstanceId in input.ProductInstanceIds)
        {
            // Remove also takes the entry out of the dictionary, so an id listed twice removes its
            // family only once, and ids without a marker are skipped.
            if (!dict.Remove(
                productInstanceId,
                out var family))
            {
                continue;
            }

            view.RemoveFamily(family.FamilyId);
        }
    }

    /// <summary>
    /// Adds a TExcludeFamily marker for each listed product instance that does not have one yet.
    /// </summary>
    private static void ExcludeFamily<TExcludeFamily>(
        IProductView view,
        UpdateViewTemplateAssignmentCommand input)
        where TExcludeFamily :
        class,
        IPredefinedFamilyFacade,
        IMultipleFamilyFacade,
        IProductInstanceExcludeFromApplyingFamilyByViewTemplate
    {
        // Holds the ids already excluded for this marker type; despite its name, it is a HashSet.
        var dictionary = view
            .GetPredefinedFacades<TExcludeFamily>()
            .Select(family => family.ProductInstanceId)
            .ToHashSet();

        foreach (ProductInstanceId productInstanceId in input.ProductInstanceIds)
        {
            // Add returns false for ids that are already excluded or repeated in the input. For
            // example, input [A, A, B] with A already excluded adds a marker only for B.
            if (!dictionary.Add(productInstanceId))
            {
                continue;
            }

            // Creates the marker family on the view and links it to the instance through its
            // ProductInstanceId property.
            view.AddPredefinedFamily<TExcludeFamily>()
               .EditableFacade()
               .SetProperty(f => f.ProductInstanceId, productInstanceId);
        }
    }

    /// <summary>
    /// Accepts exactly six Assignment values: each single flag, both assign flags together, and
    /// both exclude flags together. Any other combination, such as AssignLeader |
    /// ExcludeGraphicSymbol, falls to the throwing arm.
    /// </summary>
    private static TransactionDescription GetTransactionDescription(
        UpdateViewTemplateAssignmentCommand input)
    {
        return input.Assignment switch
        {
            ViewTemplateAssignment.AssignLeader | ViewTemplateAssignment.AssignGraphicSymbol =>
                TransactionDescription.AssignLeadersAndGraphicSymbolByTemplate,
            ViewTemplateAssignment.AssignLeader =>
                TransactionDescription.AssignLeaderByTemplate,
            ViewTemplateAssignment.AssignGraphicSymbol =>
                TransactionDescription.AssignGraphicSymbolByTemplate,
            ViewTemplateAssignment.ExcludeLeader =>
                TransactionDescription.DoNotAssignLeaderByTemplate,
            ViewTemplateAssignment.ExcludeGraphicSymbol =>
                TransactionDescription.DoNotAssignGraphicSymbolByTemplate,
            ViewTemplateAssignment.ExcludeLeader | ViewTemplateAssignment.ExcludeGraphicSymbol =>
                TransactionDescription.DoNotAssignLeadersAndGraphicSymbolByTemplate,
            _ =>
                throw new ArgumentOutOfRangeException(
                    paramName: nameof(input),
                    input.Assignment,
                    message: null)
        };
    }
}
