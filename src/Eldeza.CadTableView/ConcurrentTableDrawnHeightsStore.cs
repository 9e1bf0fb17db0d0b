/*
 * Caches measured row heights per measuring context and unit, bounded by a total row count and
 * evicted least-recently-used first. One lock guards two linked structures: a dictionary from
 * context to a dictionary of unit to list node, and a linked list running from least to most
 * recently used, whose nodes the inner dictionaries reference. Find returns cached heights for the
 * requested units and moves each hit to the tail. Add appends new units, adds their row counts to
 * the running total, then evicts from the head until the total fits the limit.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadTableView;

/// <summary>
/// Кэш для <see cref="IConcurrentTableDrawnHeightsStore"/>, разделяемый всеми активными
/// документами приложения.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTableDrawnHeightsStore : IConcurrentTableDrawnHeightsStore
{
    private const int DefaultRowLimit = 50000;

    /// <summary>
    /// Высоты строк одного юнита: единица хранения и вытеснения кэша.
    /// </summary>
    private sealed record StoredUnitHeights(TableMeasureContextKey Context, TableMeasureUnitKey Unit, ConstantList<Distance> Heights);

    /// <summary>
    /// The limit is measured in rows summed over stored units, not in entries.
    /// </summary>
    private readonly int _rowLimit;
    /// <summary>Общий объём кэша в строках.</summary>
    private int _rowCount;
    private readonly object _lock = new object();
    /// <summary>Юниты по контекстам измерения.</summary>
    private readonly Dictionary<TableMeasureContextKey, Dictionary<TableMeasureUnitKey, LinkedListNode<StoredUnitHeights>>> _unitsByContext = new Dictionary<TableMeasureContextKey, Dictionary<TableMeasureUnitKey, LinkedListNode<StoredUnitHeights>>>();
    /// <summary>Для эвикции начиная с самой старой записи.</summary>
    private readonly LinkedList<StoredUnitHeights> _leastRecentlyUsedFirst = new LinkedList<StoredUnitHeights>();

    public ConcurrentTableDrawnHeightsStore(int rowLimit = DefaultRowLimit)
    {
        _rowLimit = rowLimit;
    }

    public ConstantDictionary<TableMeasureUnitKey, ConstantList<Distance>> Find(TableMeasureContextKey context, ConstantList<TableMeasureUnitKey> units)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        // units must be an initialized struct; an empty list simply yields an empty result.
        Guard.ThrowIf.Argument.IsStructNotInitialized(units.IsValid);

        ConstantDictionary<TableMeasureUnitKey, ConstantList<Distance>>.Builder result = ConstantDictionary.CreateBuilder<TableMeasureUnitKey, ConstantList<Distance>>(0);

        lock (_lock)
        {
            if (!_unitsByContext.TryGetValue(context, out Dictionary<TableMeasureUnitKey, LinkedListNode<StoredUnitHeights>>? unitsByContext))
            {
                // For an unknown context the result is empty and no entry's recency changes.
                return result.MoveToConstant();
            }

            // Повторы во входе пропускаются.
            foreach (TableMeasureUnitKey unit in units)
            {
                if (result.ContainsKey(unit))
                {
                    continue;
                }
                if (!unitsByContext.TryGetValue(unit, out LinkedListNode<StoredUnitHeights>? node))
                {
                    continue;
                }

                result.Add(unit, node.Value.Heights);
                // Each hit moves to the tail, so units read recently are the last to be evicted.
                MarkUsed(node);
            }
        }

        return result.MoveToConstant();
    }

    public void Add(TableMeasureContextKey context, IReadOnlyDictionary<TableMeasureUnitKey, ConstantList<Distance>> unitHeights)
    {
        Guard.ThrowIf.Argument.IsNull(context);
        Guard.ThrowIf.Argument.IsNull(unitHeights);

        if (unitHeights.Count == 0)
        {
            return;
        }

        lock (_lock)
        {
            if (!_unitsByContext.TryGetValue(context, out Dictionary<TableMeasureUnitKey, LinkedListNode<StoredUnitHeights>>? unitsByContext))
            {
                unitsByContext = new Dictionary<TableMeasureUnitKey, LinkedListNode<StoredUnitHeights>>();
                _unitsByContext.Add(context, unitsByContext);
            }

            foreach ((TableMeasureUnitKey unit, ConstantList<Distance> heights) in unitHeights)
            {
                // An already cached unit keeps its stored heights; the incoming heights for it are
                // discarded.
                if (unitsByContext.TryGetValue(unit, out LinkedListNode<StoredUnitHeights>? node))
                {
                    // Повторное добавление лишь обновляет давность записи.
                    MarkUsed(node);
                    continue;
                }

                unitsByContext.Add(unit, _leastRecentlyUsedFirst.AddLast(new StoredUnitHeights(context, unit, heights)));
                // The size counted is the key's Rows.Count, not the length of the stored heights
                // list, and EvictOverLimit subtracts the same quantity.
                _rowCount += unit.Rows.Count;
            }

            // Eviction runs once after the whole batch, so units added in this call are evicted
            // only after every older one. A batch that exceeds the limit on its own can still lose
            // its earliest units.
            EvictOverLimit();
        }
    }

    private void MarkUsed(LinkedListNode<StoredUnitHeights> node)
    {
        _leastRecentlyUsedFirst.Remove(node);
        // Remove followed by AddLast reuses the same node object, so the inner dictionary's
        // reference to it stays valid.
        _leastRecentlyUsedFirst.AddLast(node);
    }

    /// <summary>
    /// Вытесняет давно не использованные юниты, пока объём кэша превышает лимит.
    /// </summary>
    private void EvictOverLimit()
    {
        while (_rowCount > _rowLimit)
        {
            LinkedListNode<StoredUnitHeights>? node = _leastRecentlyUsedFirst.First;
            if (node is null)
            {
                // This is reached only when the list is empty while the count is still over the
                // limit, such as with a negative limit. Breaking here prevents an endless loop.
                break;
            }

            _leastRecentlyUsedFirst.Remove(node);

            StoredUnitHeights unit = node.Value;
            Dictionary<TableMeasureUnitKey, LinkedListNode<StoredUnitHeights>> unitsByContext = _unitsByContext[unit.Context];

            unitsByContext.Remove(unit.Unit);
            if (unitsByContext.Count == 0)
            {
                // Empty inner dictionaries are dropped, so a context whose units were all evicted
                // is reported as unknown by Find.
                _unitsByContext.Remove(unit.Context);
            }

            _rowCount -= unit.Unit.Rows.Count;
        }
    }
}
