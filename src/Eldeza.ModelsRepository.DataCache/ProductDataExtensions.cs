using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.Resources;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.DataCache; 

/// <summary>
/// Helpers over cached product data that tolerate entries whose content is still loading.
/// </summary>
public static class ProductDataExtensions {
	/// <summary>
	/// Gets the name of the <paramref name="productDataEntry"/>. If the <paramref name="productDataEntry"/> has no content loaded yet, returns a message warning that some data is yet to be loaded.
	/// </summary>
	public static string GetProductName(this IDataCacheEntry<IProductData> productDataEntry) {
		// The entry must not be null; only its content may be absent.
		Guard.ThrowIf.Argument.IsNull(productDataEntry, nameof(productDataEntry));
		// An entry that has not loaded yet yields the placeholder text instead of throwing, so
		// callers can show a name at any time.
		return productDataEntry.TryGetData(out var productData) ? productData.ProductName.Name : Strings.Loading;
	}
	
	/// <summary>
	/// Retrieves documentation subtypes of all <see cref="IDocumentationSetViewData"/> views of the <paramref name="documentationSet"/>.
	/// </summary>
	public static DocumentationSetContent GetDocumentationSetContent(this IProductData documentationSet) {
		// The result is built only from the views that carry documentation set data.
		Guard.ThrowIf.Argument.IsNull(documentationSet);

		// A set builder, so a subtype listed by several views appears once in the result.
		var resultBuilder = ConstantSet.CreateBuilder<DocumentationSubtype>();
		foreach (var view in documentationSet.Views) {
			//Not a Documentation set
			if (view.GetData() is not IDocumentationSetViewData documentationView) continue;

			// Only views whose data is already present and is documentation set data add a
			// subtype.
			resultBuilder.Add(documentationView.Subtype);    
		}

		// With no matching views the content holds an empty set rather than null.
		return new DocumentationSetContent(resultBuilder.MoveToConstant());
	}
}
