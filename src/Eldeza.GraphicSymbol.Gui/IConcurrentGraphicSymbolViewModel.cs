/*
 * Pairs settable symbol data with a category that callers can only read.
 */
namespace Eldeza.GraphicSymbol.Gui
{
    public interface IConcurrentGraphicSymbolViewModel
    {
        GraphicSymbolData Data { get; set; }
        string Category { get; }

    }
}
