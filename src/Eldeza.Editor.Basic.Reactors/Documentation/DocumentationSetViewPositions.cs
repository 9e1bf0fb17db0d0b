/*
 * Reads and writes view positions within a documentation set, stored as an
 * IDocumentationSetViewPosition family on each view. GetNextPosition scans only views that contain
 * documentation set families and returns one more than the highest position found. SetPosition
 * either edits an existing position family or adds one.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common.Guard;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.Documentation;

/// <summary>
/// Reads and writes the one-based in-set position of views.
/// </summary>
internal static class DocumentationSetViewPositions
{
    public static int GetPosition(IReadOnlyProductView view)
    {
        Guard.ThrowIf.Argument.IsNull(view);

        // When the view has no position facade, null is passed to GetPositionOrZero instead of
        // failing here.
        return (view.TryGetPredefinedFacade<IDocumentationSetViewPosition>(out var family) ? family : null)
            .GetPositionOrZero();
    }

    public static int GetNextPosition(IReadOnlyProduct documentationSet)
    {
        Guard.ThrowIf.Argument.IsNull(documentationSet);

        // Starting at zero makes a set with no documentation views give 1. For example, positions
        // 2 and 5 give 6.
        var position = 0;

        foreach (var view in documentationSet.ModelViewsRead)
        {
            if (view.ContainsPredefinedFamilies<IDocumentationSetView>())
            {
                position = Math.Max(position, GetPosition(view));
            }
        }

        return position + 1;
    }

    public static void AddPosition(IProductView view, int position)
    {
        Guard.ThrowIf.Argument.IsNull(view);

        view.AddPredefinedFamilyOrThrow<IDocumentationSetViewPosition>().EditableFacade()
            .SetProperty(family => family.Position, position);
    }

    public static void SetPosition(IProductView view, int position)
    {
        Guard.ThrowIf.Argument.IsNull(view);

        // A view without a position family gets one only for a non-zero position, so zero stays
        // represented by the family's absence.
        if (!view.TryGetPredefinedFamily(out ViewPredefinedFamily<IDocumentationSetViewPosition> family))
        {
            if (position != 0)
            {
                AddPosition(view, position);
            }

            return;
        }

        // Writes only when the stored position differs, avoiding a redundant edit.
        if (family.Facade().Position != position)
        {
            family.EditableFacade()
                .SetProperty(f => f.Position, position);
        }
    }
}
