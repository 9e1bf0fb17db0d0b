/*
 * Adds FirstOrDefault to ListCollectionView, returning the item at position 0 in the view's
 * current sort order, or null when the view is empty.
 */
using System.Windows.Data;

namespace Eldeza.CadAutomaticTraceRouting.Commands.Views.Utils
{
	internal static class ListCollectionViewExtensions
	{
		public static object? FirstOrDefault(this ListCollectionView listCollectionView)
		{
			Guard.ThrowIf.Argument.IsNull(listCollectionView);

			return listCollectionView.IsEmpty
				? default
				: listCollectionView.GetItemAt(0);
		}
	}
}
