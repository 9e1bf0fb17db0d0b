/*
 * Gives the reference document icon to any view that implements IReferenceDocumentViewData.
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
	internal sealed class ReferenceDocumentViewIconResolver : IViewIconResolver
	{
		/// <inheritdoc />
		public bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon)
		{
			ThrowIf.Argument.IsNull(view, nameof(view));
			// The category is ignored, so a matching view gets this icon under every category.
			// Here the decision is made by view type alone.
			if (view is IReferenceDocumentViewData)
			{
				icon = _referenceDocumentIcon;
				return true;
			}
			icon = null;
			return false;
		}
		/// <summary>Иконка для справочного документа</summary>
		private readonly Bitmap _referenceDocumentIcon = Images.ReferenceDocument;
	}
}
