/*
 * Collects the documentation subtypes present in a documentation set. It visits every view and
 * maps the family type of each IDocumentationSetView facade to a subtype. The result is built
 * through a set builder, so a product without such views yields empty content.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Reads the set of documentation subtypes contained in a documentation set product.
/// </summary>
internal static class DocumentationSetContentReader
{
    public static DocumentationSetContent Read(IReadOnlyProduct documentationSet)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet);

        var subtypes = ConstantSet.CreateBuilder<DocumentationSubtype>(0);
        
        foreach (var view in documentationSet.ModelViewsRead)
        {
            // A view can hold several documentation set facades, and each one contributes its own
            // subtype.
            foreach (var facade in view.GetPredefinedFacades<IDocumentationSetView>())
            {
                subtypes.Add(DocumentationSubtypes.FromFamilyType(facade.GetPredefinedFamilyFacadeType()));
            }
        }

        return new DocumentationSetContent(subtypes.MoveToConstant());
    }
}
