/*
 * Builds the register content of a documentation set by sorting each of its model views into one
 * category. Each view gets an order key made from its optional position facade and its data object
 * id. The view is then added under the first facade it carries, checked in this order: main set
 * sheet, main set document, reference document, attached document. A view with none of these
 * facades is skipped, and a set with no views yields whatever the builder produces empty.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Reads documentation data available in the documentation set model independently of a source table.
/// </summary>
internal static class DocumentationRegisterContentReader
{
    /// <summary>
    /// Reads documentation data available in the documentation set.
    /// </summary>
    /// <param name="documentationSet">Read-only documentation set product.</param>
    /// <returns>Documentation data available in the documentation set.</returns>
    public static DocumentationRegisterContent Read(IReadOnlyProduct documentationSet)
    {
        ThrowIf.Argument.IsNull(documentationSet);

        var builder = new DocumentationRegisterContentBuilder();

        foreach (var view in documentationSet.ModelViewsRead)
        {
            AddEntry(builder, view);
        }

        return builder.Build();
    }

    private static void AddEntry(
        DocumentationRegisterContentBuilder builder,
        IReadOnlyProductView view)
    {
        // A view without a position facade passes a null position. Its data object id is still
        // part of the key.
        var position = GetPosition(view);

        var orderKey = DocumentationSetOrderKey.Create(
            position,
            view.Id.DataObjectId.Id);

        // The branches exclude each other in this order. A view that carries several of these
        // facades is added only under the first one that matches.
        if (view.TryGetPredefinedFacade<IMainSetSheet>(out var mainSetSheet))
        {
            builder.AddMainSetSheet(orderKey, mainSetSheet.ToRegisterEntry());
        }
        else if (view.TryGetPredefinedFacade<IMainSetDocument>(out var mainSetDocument))
        {
            builder.AddMainSetDocument(orderKey, mainSetDocument.ToRegisterEntry());
        }
        else if (view.TryGetPredefinedFacade<IReferenceDocument>(out var referenceDocument))
        {
            builder.AddReferenceDocument(orderKey, referenceDocument.ToRegisterEntry());
        }
        else if (view.TryGetPredefinedFacade<IAttachedDocument>(out var attachedDocument))
        {
            builder.AddAttachedDocument(orderKey, attachedDocument.ToRegisterEntry());
        }
    }

    /// <summary>
    /// Returns null instead of failing when the view has no position facade.
    /// </summary>
    private static IDocumentationSetViewPosition? GetPosition(IReadOnlyProductView view) =>
        view.TryGetPredefinedFacade<IDocumentationSetViewPosition>(out var position)
            ? position
            : null;
}
