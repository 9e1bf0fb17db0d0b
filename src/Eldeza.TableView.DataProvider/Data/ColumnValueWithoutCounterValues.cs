/*
 * Holds a column's id, its mask text as written and a list of counter ids; the constructor rejects
 * a null mask or an uninitialized counter list.
 */
#nullable enable
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider.Data;

internal readonly partial struct ColumnValueWithoutCounterValues
{
    private readonly InstanceId _columnId;
    private readonly string _mask;
    private readonly ConstantList<InstanceId> _counters;

    internal ColumnValueWithoutCounterValues(
        InstanceId columnId,
        string mask,
        ConstantList<InstanceId> counters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(counters.IsValid, nameof(counters));
        Guard.ThrowIf.Argument.IsNull(mask, nameof(mask));

        _columnId = columnId;
        _mask = mask;
        _counters = counters;
    }

    /// <summary>
    /// Returns the mask text unchanged as the value, with no counter filled in.
    /// </summary>
    internal ColumnValue GetColumnValueOmittingCountersEvaluation()
    {
        return new ColumnValue(_columnId, _mask);
    }
}
