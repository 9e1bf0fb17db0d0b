using Eldeza.TableView.DataProvider.Tree;

namespace Eldeza.TableView.DataProvider;

/// <summary>
/// Упорядочивает строки группы по значениям её столбцов.
/// </summary>
internal interface IColumnValuesComparer : IComparer<IGroupOfInstancesNodeWithInnerGroups>
{
}
