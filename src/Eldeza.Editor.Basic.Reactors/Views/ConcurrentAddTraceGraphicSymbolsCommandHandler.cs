/*
 * Adds a trace graphic symbol to a product view for each hidden object named in the command and
 * returns the family ids of the symbols it created. TryHandle runs one write transaction. It
 * resolves the view and collects the hidden-object ids that graphic symbols in that view already
 * reference. Then, for each remaining requested object, it calls TryAddTraceGraphicSymbol. That
 * method builds the symbol family with an identity transformation and zero offsets from
 * GetInitialOffsetPoints. The id builder is captured by the transaction lambda and turned into the
 * output after TryExecuteTransaction returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Handlers.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Views;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentAddTraceGraphicSymbolsCommandHandler :
    IConcurrentRepositoryCommandHandler<ConstantList<FamilyId>, AddTraceGraphicSymbolsCommand>
{
    private readonly IConcurrentRepository _concurrentRepository;

    public ConcurrentAddTraceGraphicSymbolsCommandHandler(IConcurrentRepository concurrentRepository)
    {
        Argument.IsNull(concurrentRepository);
        _concurrentRepository = concurrentRepository;
    }
    
    public bool TryHandle(AddTraceGraphicSymbolsCommand input, out ConstantList<FamilyId> output)
    {
        Argument.IsNull(input);
        // The capacity equals the requested count, which is an upper bound, since skipped objects
        // add nothing to the builder.
        var graphicSymbolIds = ConstantList.CreateBuilder<FamilyId>(input.HiddenObjects.Count);
        var result = _concurrentRepository.TryExecuteTransaction(writeTransaction =>
            {
                // If the view is missing, the lambda ends without adding anything, so the output
                // list is empty and the returned flag is whatever TryExecuteTransaction reports.
                if (!writeTransaction.TryGetProductView(input.ViewId, out var view))
                {
                    return;
                }

                // Seeding the set with the hidden-object ids of existing graphic symbols makes
                // objects that already have a symbol in this view get skipped.
                var addedHiddenObjectIds = view.GetPredefinedFacades<IGraphicSymbol>().Select(s => s.HiddenObjectId).ToHashSet();
                foreach (var hiddenObjectId in input.HiddenObjects)
                {
                    // Duplicates in the input are also skipped, because each success is added to
                    // the set below. For example, input [A, A, B], where B already has a symbol,
                    // yields exactly one new symbol, for A.
                    if (addedHiddenObjectIds.Contains(hiddenObjectId) || !writeTransaction.TryGetProductInstance(hiddenObjectId, out var hiddenObject))
                    {
                        continue;
                    }
                    // Objects without an axis facade return false here; they are neither recorded
                    // nor added to the set, so a later duplicate of them is checked again.
                    if (TryAddTraceGraphicSymbol(view, hiddenObject, out var graphicSymbolId))
                    {
                        graphicSymbolIds.Add(graphicSymbolId);
                        addedHiddenObjectIds.Add(hiddenObjectId);
                    }
                }
            },
            new TransactionInfo(TransactionDescription.AddingGraphicObject, default));
        // The builder holds only the ids added inside the lambda during this call.
        output = graphicSymbolIds.MoveToConstant();
        return result;
    }

    /// <summary>
    /// Returns false with a default id when the instance has no axis facade. Otherwise it creates
    /// the family in the view and reports its id.
    /// </summary>
    private bool TryAddTraceGraphicSymbol(IProductView view, IProductInstance hiddenObject, out FamilyId graphicSymbolId)
    {
        if (!hiddenObject.TryGetPredefinedFacade<IAxis>(out var axis))
        {
            graphicSymbolId = default;
            return false;
        }
        var initialOffsetPoints = GetInitialOffsetPoints(axis);
        // The family is added to the view first; its properties are then set through its editable
        // facade, and its id is read afterwards.
        var familyBuilder = view.AddPredefinedFamily<ITraceGraphicSymbol>();
        familyBuilder.EditableFacade().SetProperty(f => f.Transformation, TransformationMatrix.Identity)
            .SetProperty(f => f.OffsetPoints, initialOffsetPoints)
            .SetProperty(f => f.HiddenObjectId, hiddenObject.Id);
        graphicSymbolId = familyBuilder.Id;
        return true;
    }

    /// <summary>
    /// All offsets start at zero; only the count depends on the interpolation mode, e.g. an arc axis
    /// with five interpolation points gets five zero offsets, a linear axis always gets two.
    /// </summary>
    private static IReadOnlyList<Prisarix.Common.ValueObjects.Common.Position3D> GetInitialOffsetPoints(IAxis axis)
    {
        var points = new List<Prisarix.Common.ValueObjects.Common.Position3D>();
        switch (axis.TraceSegmentInterpolation)
        {
            case TraceSegmentInterpolation.Linear:
                points.Add(Prisarix.Common.ValueObjects.Common.Position3D.Zero);
                points.Add(Prisarix.Common.ValueObjects.Common.Position3D.Zero);
                break;
            case TraceSegmentInterpolation.CircularArc:
                points.AddRange(axis.InterpolationPoints.Select(_ => Prisarix.Common.ValueObjects.Common.Position3D.Zero));
                break;
            default:
                // Any other interpolation mode throws here, and the exception leaves the
                // transaction lambda of TryHandle.
                throw new ArgumentOutOfRangeException(nameof(axis.TraceSegmentInterpolation), axis.TraceSegmentInterpolation, null);
        }
        return points;
    }
}
