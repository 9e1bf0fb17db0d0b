/*
 * Builds the documentation register content of a documentation set product from four ordered entry
 * lists. ConfigureRouter tells the router to collect lightweight register entries from four kinds
 * of views, for each product that is a documentation set, and to pack them into a
 * DocumentationRegisterSources. CreateData then feeds those lists into a
 * DocumentationRegisterContentBuilder and returns what it builds.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ProductDataCacheControllers;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters.ContentSelectors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Functional;

namespace Eldeza.Bim.CacheControllers.Documentation;

[ProductDataCacheController]
internal sealed class ConcurrentDocumentationRegisterContentCacheController
	: IConcurrentProductCacheController<DocumentationRegisterSources, DocumentationRegisterContent>
{
	/// <summary>
	/// Each entry goes to the builder with its own OrderKey, one list at a time. An empty list adds
	/// nothing for that kind of entry.
	/// </summary>
	public DocumentationRegisterContent CreateData(DocumentationRegisterSources data)
	{
		DocumentationRegisterContentBuilder builder = new DocumentationRegisterContentBuilder();
		foreach (OrderedRegisterEntry<SheetRegisterEntry> entry in data.MainSetSheets)
		{
			builder.AddMainSetSheet(entry.OrderKey, entry.Entry);
		}

		foreach (OrderedRegisterEntry<DocumentRegisterEntry> entry in data.MainSetDocuments)
		{
			builder.AddMainSetDocument(entry.OrderKey, entry.Entry);
		}

		foreach (OrderedRegisterEntry<DocumentRegisterEntry> entry in data.ReferenceDocuments)
		{
			builder.AddReferenceDocument(entry.OrderKey, entry.Entry);
		}

		foreach (OrderedRegisterEntry<DocumentRegisterEntry> entry in data.AttachedDocuments)
		{
			builder.AddAttachedDocument(entry.OrderKey, entry.Entry);
		}

		return builder.Build();
	}

	public IProductDescriptionRouter<DocumentationRegisterSources> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
	{
		Guard.ThrowIf.Argument.IsNull(router);

		// Each With adds one view kind, whose views ToRegisterEntry turns into ordered entries.
		// The results arrive as nested pairs, so the final projection unpacks them by depth.
		// Adding, removing or reordering a With shifts every Item path and changes which
		// constructor argument each list lands in.
		return router.ForProducts<IDocumentationSetDescription>()
			.With<OrderedRegisterEntry<SheetRegisterEntry>>(
				selector => selector.SelectViews<IMainSetSheetViewDescription>()
					.SelectLightweight(DocumentationSetViewDescriptionExtensions.ToRegisterEntry)
			).With<OrderedRegisterEntry<DocumentRegisterEntry>>(
				selector => selector.SelectViews<IMainSetDocumentViewDescription>()
					.SelectLightweight(DocumentationSetViewDescriptionExtensions.ToRegisterEntry)
			).With<OrderedRegisterEntry<DocumentRegisterEntry>>(
				selector => selector.SelectViews<IReferenceDocumentFacadeViewDescription>()
					.SelectLightweight(DocumentationSetViewDescriptionExtensions.ToRegisterEntry)
			).With<OrderedRegisterEntry<DocumentRegisterEntry>>(
				selector => selector.SelectViews<IAttachedDocumentViewDescription>()
					.SelectLightweight(DocumentationSetViewDescriptionExtensions.ToRegisterEntry)
			).SelectLightweight(
				data => new DocumentationRegisterSources(
					data.Item2.Item2.Item2.Item1, data.Item2.Item2.Item1, data.Item2.Item1, data.Item1));
	}
}
