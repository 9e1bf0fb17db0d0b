using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Represents an extension for <see cref="IViewRepresentation" /> interface.
/// </summary>
public static class ViewRepresentationExtensions
{
    /// <summary>
    /// Checks if the <see cref="IViewRepresentation" />  should show the projection
    /// in projectlines.
    /// </summary>
    /// <param name="representation">The view representation.</param>
    /// <returns>True if should show projection, false instead</returns>
    public static bool GetShowProjection(this IViewRepresentation representation)
    {
        Guard.ThrowIf.Argument.IsNull(representation, nameof(representation));

        // Reads only the view's drawing data entry; the representation itself adds nothing to the
        // result.
        return representation.DwgViewDataEntry.GetShowProjection();
    }
}
