/*
 * Gives the leader template icon to any view whose category equals LeaderTemplates, deciding by
 * category alone.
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
	internal sealed class LeaderViewIconResolver : IViewIconResolver
	{
		/// <inheritdoc />
		public bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon)
		{
			ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
			// The view is neither null-checked nor type-tested, so any view under this category
			// gets the leader icon.
			if (categoryName.Equals(BuiltInCategories.LeaderTemplates))
			{
				icon = _leaderTemplateIcon;
				return true;
			}
			icon = null;
			return false;
		}
		/// <summary>Иконка для выноски</summary>
		private readonly Bitmap _leaderTemplateIcon = Images.LeaderTemplate;
	}
}
