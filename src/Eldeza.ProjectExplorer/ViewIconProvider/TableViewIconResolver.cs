/*
 * Gives the table view icon to any view that implements ITableViewData.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.Resources;
using Guard;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
namespace Eldeza.ProjectExplorer.ViewIconProvider
{
	[ViewIconResolver]
	internal sealed class TableViewIconResolver : IViewIconResolver
	{
		/// <inheritdoc />
		public bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon)
		{
			ThrowIf.Argument.IsNull(view, nameof(view));
			// Matches by view type alone. The category is not consulted, so a table view gets this
			// icon under every category.
			if (view is ITableViewData)
			{
				icon = _tableViewIcon;
				return true;
			}
			icon = null;
			return false;
		}
		/// <summary>Иконка для табличного представления</summary>
		private readonly Bitmap _tableViewIcon = Images.TableView;
	}
}
