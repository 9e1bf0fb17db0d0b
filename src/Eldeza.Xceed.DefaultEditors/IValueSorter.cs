using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;

namespace Eldeza.Xceed.DefaultEditors
{
	/// <summary>
	/// Puts the shown texts of the checked items of a check combo box in order.
	/// </summary>
	public interface IValueSorter
	{
		IEnumerable<object> SortItems(ConstantList<object> itemsToSort);
	}
}
