using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily.Filtering;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ObjectWithEveryFamily.Filtering;

/// <summary>
/// Tells whether an instance passes instance filters whose property expressions hold conditions of
/// <typeparamref name="TCondition"/> (written from Eldeza.TableView.DataProvider's and Eldeza.Import.CommandHandlers's callers).
/// </summary>
public interface IConcurrentInstanceWithEveryFamilyFilter<TCondition, TId>
    where TCondition : IFilterExpressionCondition
{
    /// <summary>
    /// True when the instance passes at least one of the filters.
    /// </summary>
    bool DoesMatchInstanceFilters<TFilter>(IInstanceWithEveryFamily instance, ConstantList<TFilter> filters, uint? generatedId)
        where TFilter : IInstanceFilter;
}
