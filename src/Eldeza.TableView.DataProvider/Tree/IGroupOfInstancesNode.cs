using Eldeza.TableView.DataProvider.Data;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.TableView.DataProvider.Tree;

/// <summary>
/// Строка табличного вида: группа экземпляров и значения её столбцов.
/// </summary>
public interface IGroupOfInstancesNode
{
    ConstantList<ColumnValue> ColumnsValues { get; }

    InstancesCollection Instances { get; }

    RowFieldValidationStatus ValidationStatus { get; set; }
}
