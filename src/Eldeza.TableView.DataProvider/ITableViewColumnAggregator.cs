using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Joins a column's values over the instances of a row.
/// </summary>
internal interface ITableViewColumnAggregator
{
    /// <summary>
    /// The joined or summed values through the column's post-summation mask, or the error text.
    /// </summary>
    string GetAggregationString(TableViewColumnReflection reflection, InstancesCollection instances, IPropertyValueInfoProvider valueInfoProvider);
}
