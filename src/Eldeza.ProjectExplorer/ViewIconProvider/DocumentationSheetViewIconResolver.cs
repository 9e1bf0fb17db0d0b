/*
 * Supplies icons for documentation set views, accepting a view only when it is an
 * IDocumentationSetViewData and the category equals DocumentationSets. The view's Subtype chooses
 * one of five bitmaps. Field initializers read these bitmaps from Images when the resolver is
 * created, so each TryResolve call only picks a field.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.Resources;
using Guard;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
namespace Eldeza.ProjectExplorer.ViewIconProvider
{
	[ViewIconResolver]
	internal sealed class DocumentationSheetViewIconResolver : IViewIconResolver
	{
		/// <inheritdoc />
		public bool TryResolve(IViewData view, CategoryName categoryName, [MaybeNullWhen(false)] out Bitmap icon)
		{
			ThrowIf.Argument.IsNull(view, nameof(view));
			ThrowIf.Argument.IsNull(categoryName, nameof(categoryName));
			// Both tests must pass. A documentation set view under any other category returns
			// false and is left to the other resolvers.
			if (view is IDocumentationSetViewData documentationSheetView
				&& categoryName.Equals(BuiltInCategories.DocumentationSets))
			{
				icon = GetIcon(documentationSheetView.Subtype);
				return true;
			}
			icon = null;
			return false;
		}
		/// <summary>
		/// An unlisted subtype throws ArgumentOutOfRangeException out of TryResolve instead of
		/// returning false. The exception therefore escapes the provider's loop, and no later
		/// resolver is tried.
		/// </summary>
		private Bitmap GetIcon(DocumentationSubtype kind) =>
			kind switch
			{
				DocumentationSubtype.Generic => _genericIcon,
				DocumentationSubtype.MainSetSheet => _mainSetSheetIcon,
				DocumentationSubtype.MainSetDocument => _mainSetDocumentIcon,
				DocumentationSubtype.AttachedDocument => _attachedDocumentIcon,
				DocumentationSubtype.ReferenceDocument => _referenceDocumentIcon,
				_ => throw new ArgumentOutOfRangeException(nameof(kind), kind, null)
			};
		/// <summary>Иконка для обычного чертежа</summary>
		private readonly Bitmap _genericIcon = Images.GenericDocumentationSheet;
		/// <summary>Иконка для документа основного комплекта чертежей "Чертеж"</summary>
		private readonly Bitmap _mainSetSheetIcon = Images.MainSetSheet;
		/// <summary>Иконка для документа основного комплекта чертежей с форматом А, А3х3 или А4х3</summary>
		private readonly Bitmap _mainSetDocumentIcon = Images.MainSetDocument;
		/// <summary>Иконка для присоединенного документа</summary>
		private readonly Bitmap _attachedDocumentIcon = Images.AttachedDocument;
		/// <summary>Иконка для справочного документа</summary>
		private readonly Bitmap _referenceDocumentIcon = Images.ReferenceDocument;
	}
}
