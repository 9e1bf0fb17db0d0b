/*
 * Turns documentation set view descriptions into register entries that carry a documentation set
 * order key. There is one overload per view kind, and all of them go through the private NewEntry
 * helper.
 */
using Eldeza.Bim.Descriptions;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal static class DocumentationSetViewDescriptionExtensions
{
	/// <summary>
	/// The Guard call is the receiver of NewEntry, so it runs before the position and the wrapped
	/// sheet are read. Each overload converts its wrapped item with a separate ToRegisterEntry
	/// overload for that item type.
	/// </summary>
	public static OrderedRegisterEntry<SheetRegisterEntry> ToRegisterEntry(
		this IMainSetSheetViewDescription mainSetSheet) =>
		Guard.ThrowIf.Argument.IsNull(mainSetSheet).NewEntry(
			mainSetSheet.DocumentationSetViewPosition,
			mainSetSheet.MainSetSheet.ToRegisterEntry());

	public static OrderedRegisterEntry<DocumentRegisterEntry> ToRegisterEntry(
		this IMainSetDocumentViewDescription mainSetDocument) =>
		Guard.ThrowIf.Argument.IsNull(mainSetDocument).NewEntry(
			mainSetDocument.DocumentationSetViewPosition,
			mainSetDocument.MainSetDocument.ToRegisterEntry());

	public static OrderedRegisterEntry<DocumentRegisterEntry> ToRegisterEntry(
		this IReferenceDocumentFacadeViewDescription referenceDocument) =>
		Guard.ThrowIf.Argument.IsNull(referenceDocument).NewEntry(
			referenceDocument.DocumentationSetViewPosition,
			referenceDocument.ReferenceDocument.ToRegisterEntry());

	public static OrderedRegisterEntry<DocumentRegisterEntry> ToRegisterEntry(
		this IAttachedDocumentViewDescription attachedDocument) =>
		Guard.ThrowIf.Argument.IsNull(attachedDocument).NewEntry(
			attachedDocument.DocumentationSetViewPosition,
			attachedDocument.AttachedDocument.ToRegisterEntry());

	/// <summary>
	/// Builds the key from the view's position plus its data object id, then pairs it with the
	/// already converted entry. It is generic so that sheet and document entries share it.
	/// </summary>
	private static OrderedRegisterEntry<TEntry> NewEntry<TEntry>(
		this IViewDescription view,
		IDocumentationSetViewPosition position,
		TEntry entry) =>
		new(DocumentationSetOrderKey.Create(position, view.Id.DataObjectId.Id), entry);
}
