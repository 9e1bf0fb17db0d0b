/*
 * Menu location that groups import entries under a single submenu labelled with the localized
 * import-graphic text and its icon.
 */
using System.Drawing;
using Eldeza.ContextMenu;
using Eldeza.CadProjectDemo.Commands.Resources;

namespace Eldeza.CadProjectDemo.Commands;

internal sealed class ImportGraphicLocation : ILocation
{
    public ImportGraphicLocation()
    {
        var graphicImportLabel = Strings.ImportGraphic;
        // A single entry in Names gives a one-level path for the submenu.
        Names = new List<String> { graphicImportLabel };
    }

    public IReadOnlyList<String> Names { get; }
    public Bitmap Icon => Images.GraphicImport;
}
