using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///     Represents the description of a DWG document associated with a view.
/// </summary>
/// <param name="ViewId">
///     The identifier of the view associated with the DWG document.
/// </param>
/// <param name="DwgFileName">
///     The file name of the DWG document.
/// </param>
/// <param name="Is2DView">
///     Indicates whether the DWG document is a 2D view.
/// </param>
[StructShouldBeCheckedBeforeUse(nameof(IsValid))]
public readonly record struct ViewDwgDocumentDescriptor(ViewId ViewId, string DwgFileName, bool Is2DView)
{
    /// <summary>
    ///     Gets a value indicating whether the DWG document description contains a view identifier and a valid DWG file name.
    /// </summary>
    public bool IsValid => !ViewId.IsEmpty && !string.IsNullOrEmpty(DwgFileName);
}
