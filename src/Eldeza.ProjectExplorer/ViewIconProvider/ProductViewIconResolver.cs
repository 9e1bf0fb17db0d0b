/*
 * Supplies viewport icons for ISpaceDwgViewData views in any category except LeaderTemplates and
 * DocumentationSets. The view's ShowProjection flag picks between a projection icon and a spatial
 * icon.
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
	internal sealed class ProductViewIconResolver : IViewIconResolver
	{
		/// <inheritdoc />
		public bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon)
		{
			ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
			ThrowIf.Argument.IsNull(view, nameof(view));
			// Excluding the two categories leaves leader template and documentation set entries to
			// their own resolvers, even when the view is also a space DWG view.
			if (view is ISpaceDwgViewData spaceDwgView
				&& !categoryName.Equals(BuiltInCategories.LeaderTemplates)
				&& !categoryName.Equals(BuiltInCategories.DocumentationSets))
			{
				// ShowProjection true selects the projection (2D) bitmap, and false selects the
				// spatial (3D) bitmap.
				icon = spaceDwgView.ShowProjection ? _projectionViewIcon : _spaceViewIcon;
				return true;
			}
			icon = null;
			return false;
		}
		/// <summary>Иконка для видового экрана проекционного изображения</summary>
		private readonly Bitmap _projectionViewIcon = Images._2dView;
		/// <summary>Иконка для видового экрана пространственного изображения</summary>
		private readonly Bitmap _spaceViewIcon = Images._3dView;
	}
}
