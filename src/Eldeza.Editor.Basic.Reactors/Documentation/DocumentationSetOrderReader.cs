/*
 * Builds the documentation set order by recording, for each view whose IDocumentationSetView
 * subtype can be read, its id, subtype and stored position. Views without a readable subtype are
 * left out. Arranging the entries is left to the builder.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Builds the <see cref="DocumentationSetOrder"/> projection from the views of a documentation set product.
/// </summary>
internal static class DocumentationSetOrderReader
{
    public static DocumentationSetOrder Read(IReadOnlyProduct documentationSet)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet);

        var order = new DocumentationSetOrderBuilder();

        foreach (var view in documentationSet.ModelViewsRead)
        {
            if (DocumentationSubtypeReader.TryRead<IDocumentationSetView>(view, out var subtype))
            {
                // The position comes from the view's position family, so an unpositioned view is
                // still added, with whatever GetPosition returns for it.
                order.Add(view.Id, subtype, DocumentationSetViewPositions.GetPosition(view));
            }
        }

        return order.Build();
    }
}
