using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Reactors.Views;

/// <summary>
/// Provides utility methods for creating DWG view file names.
/// </summary>
internal static class DwgViewHelper
{
    /// <summary>
    /// Creates a DWG file name based on the view ID and whether projection is shown.
    /// </summary>
    /// <param name="viewId">The view ID.</param>
    /// <param name="showProjection">
    /// Indicates whether projection is shown. If true, creates a 2D name; otherwise, creates a 3D name.
    /// </param>
    /// <returns>The generated DWG file name.</returns>
    public static string CreateDwgFileName(ViewId viewId, bool showProjection)
    {
        // The prefix keeps the 2D and 3D files of one view apart; for example, id 42 gives
        // "2D_42.dwg" or "3D_42.dwg".
        return showProjection ? $"2D_{viewId.DataObjectId.Id}.dwg" : $"3D_{viewId.DataObjectId.Id}.dwg";
    }
}
