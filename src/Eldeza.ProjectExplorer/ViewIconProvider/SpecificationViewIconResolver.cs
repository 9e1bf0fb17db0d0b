/*
 * Gives the specification icon to any view that implements ISpecificationViewData.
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
	internal sealed class SpecificationViewIconResolver : IViewIconResolver
	{
		/// <inheritdoc />
		public bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon)
		{
			ThrowIf.Argument.IsNull(view, nameof(view));
			// Only the runtime type of the view counts. The category argument is ignored, so the
			// view matches under every category.
			if (view is ISpecificationViewData)
			{
				icon = _specificationIcon;
				return true;
			}
			icon = null;
			return false;
		}
		/// <summary>Иконка для спецификации</summary>
		private readonly Bitmap _specificationIcon = Images.Specification;
	}
}
