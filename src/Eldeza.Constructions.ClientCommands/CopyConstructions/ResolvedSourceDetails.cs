/*
 * Gathers per-source copy decisions keyed by product instance id: exclusion, a target
 * construction, nested binding targets, and whole or nested binding removals. TryResolve then
 * reads these decisions to produce an extended copy of a clone source description. Decisions must
 * be recorded through Exclude, PutOnConstruction, Bind and RemoveBinding before the matching
 * source is resolved. Anything recorded after TryResolve has run for a source does not change the
 * result already returned.
 */
using System.Collections.Generic;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

using Eldeza.Constructions.Commands;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Constructions.ClientCommands.CopyConstructions;

/// <summary>
/// Решения по копируемым источникам, собранные по экземплярам и прикладываемые
/// к описанию их вставки.
/// </summary>
internal sealed class ResolvedSourceDetails
{
    /// <summary>
    /// Sources in this set make TryResolve return false before any other decision is looked at.
    /// </summary>
    private readonly HashSet<ProductInstanceId> _excludedSources = new();
    /// <summary>
    /// A source has at most one target construction. A second PutOnConstruction for the same id
    /// fails the invariant, even when the construction is the same.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, ProductInstanceId> _constructionsBySource = new();
    /// <summary>
    /// Builders are created lazily on the first nested Bind for a source and later turned into
    /// constant lists by TryResolve.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, ConstantList<NestedConstructionBindingTarget>.Builder> _nestedTargetsBySource = new();
    /// <summary>
    /// Set semantics make repeated whole-object removals for one source harmless.
    /// </summary>
    private readonly HashSet<ProductInstanceId> _sourcesWithBindingRemoval = new();
    /// <summary>
    /// Nested instance ids per source whose binding is dropped, in call order.
    /// </summary>
    private readonly Dictionary<ProductInstanceId, ConstantList<ProductInstanceId>.Builder> _nestedRemovalsBySource = new();

    /// <summary>Отменяет копирование объекта.</summary>
    public void Exclude(ProductInstanceId sourceId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceId.IsValid, nameof(sourceId));

        _excludedSources.Add(sourceId);
    }

    /// <summary>Ставит скопированный объект на указанную конструкцию.</summary>
    public void PutOnConstruction(ProductInstanceId sourceId, ProductInstanceId constructionId)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(sourceId.IsValid, nameof(sourceId));
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));

        // TryAdd returns false for any key already present, which the next line turns into a
        // failed invariant.
        var added = _constructionsBySource.TryAdd(sourceId, constructionId);
        Guard.ThrowIf.Invariant.Failed(added, "A copied source goes onto a single construction");
    }

    /// <summary>Привязывает скопированный объект к указанной конструкции.</summary>
    public void Bind(CloneSourceObject boundObject, ProductInstanceId constructionId)
    {
        Guard.ThrowIf.Argument.IsNull(boundObject);
        Guard.ThrowIf.Argument.IsStructNotInitialized(constructionId.IsValid, nameof(constructionId));

        // An object without a nested instance id is bound as a whole, which means putting the
        // source itself onto the construction. The one-construction rule therefore applies here
        // too.
        if (!boundObject.TryGetSourceNestedInstanceId(out var instanceId))
        {
            PutOnConstruction(boundObject.SourceId, constructionId);
            return;
        }

        var boundObjectSource = boundObject.SourceId;

        // The source id is checked only on this nested path; the other path checks it inside
        // PutOnConstruction.
        Guard.ThrowIf.Argument.IsStructNotInitialized(boundObjectSource.IsValid, nameof(boundObject));

        if (!_nestedTargetsBySource.TryGetValue(boundObjectSource, out var targets))
        {
            targets = ConstantList.CreateBuilder<NestedConstructionBindingTarget>(0);
            _nestedTargetsBySource.Add(boundObjectSource, targets);
        }

        // Several nested instances of one source accumulate here, and duplicates are not filtered
        // out.
        targets.Add(new NestedConstructionBindingTarget(instanceId, constructionId));
    }

    /// <summary>Отменяет привязку скопированного объекта к его конструкции.</summary>
    public void RemoveBinding(CloneSourceObject boundObject)
    {
        Guard.ThrowIf.Argument.IsNull(boundObject);

        // This mirrors Bind: whole-object removal goes into a set, and nested removal goes into a
        // per-source list.
        if (!boundObject.TryGetSourceNestedInstanceId(out var instanceId))
        {
            _sourcesWithBindingRemoval.Add(boundObject.SourceId);
            return;
        }

        if (!_nestedRemovalsBySource.TryGetValue(boundObject.SourceId, out var removals))
        {
            removals = ConstantList.CreateBuilder<ProductInstanceId>(0);
            _nestedRemovalsBySource.Add(boundObject.SourceId, removals);
        }

        removals.Add(instanceId);
    }

    /// <summary>
    /// Дополняет описание вставки источника смещением и собранными решениями
    /// о его привязке к конструкциям.
    /// </summary>
    /// <returns>
    /// <see langword="false"/>, когда копирование объекта отменено, и
    /// <paramref name="resolvedSource"/> не определён.
    /// </returns>
    public bool TryResolve(
        CloneSourceInfo source,
        Prisarix.Common.ValueObjects.Common.TransformationMatrix shift,
        out CloneSourceInfo? resolvedSource)
    {
        Guard.ThrowIf.Argument.IsNull(source);
        Guard.ThrowIf.Argument.IsNull(shift);

        // Sources not identified by a product instance id skip every recorded decision and only
        // receive the shift.
        if (!source.SourceId.TryGetProductInstanceId(out var instanceId))
        {
            resolvedSource = source with { TransformBy = shift };
            return true;
        }

        // Exclusion wins over any other decision recorded for the same source.
        if (_excludedSources.Contains(instanceId))
        {
            resolvedSource = null;
            return false;
        }

        // Each present decision extends the details, and the result of each With is kept. For
        // example, one PutOnConstruction plus two nested Bind calls produce a construction
        // insertion target and a nested targets list of two entries.
        var details = source.Details;

        if (_constructionsBySource.TryGetValue(instanceId, out var constructionId))
        {
            details = details.With(new ConstructionInsertionTarget(constructionId));
        }

        if (_nestedTargetsBySource.TryGetValue(instanceId, out var nestedTargets))
        {
            details = details.With(new NestedConstructionBindingTargets(nestedTargets.MoveToConstant()));
        }

        // The checks are independent, so a source can carry both a construction target and a
        // binding removal.
        if (_sourcesWithBindingRemoval.Contains(instanceId))
        {
            details = details.With(new ConstructionBindingRemoval());
        }

        if (_nestedRemovalsBySource.TryGetValue(instanceId, out var removals))
        {
            details = details.With(new NestedConstructionBindingRemovals(removals.MoveToConstant()));
        }

        // The record with-expression produces a new instance and leaves the passed source
        // unchanged.
        resolvedSource = source with
                         {
                             TransformBy = shift,
                             Details = details,
                         };

        return true;
    }
}
