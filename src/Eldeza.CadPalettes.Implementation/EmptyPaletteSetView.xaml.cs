/*
 * Code-behind for the placeholder view shown in an otherwise empty palette set.
 */
namespace Eldeza.CadPalettes.Implementation;

public sealed partial class EmptyPaletteSetView
{
    public EmptyPaletteSetView()
    {
        InitializeComponent();
    }
}
