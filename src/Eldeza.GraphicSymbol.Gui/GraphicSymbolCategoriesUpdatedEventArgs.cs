/*
 * Carries no data; it only signals that symbol categories should be looked up again.
 */
using System;

namespace Eldeza.GraphicSymbol.Gui;

public sealed class GraphicSymbolCategoriesUpdatedEventArgs : System.EventArgs
{
    internal GraphicSymbolCategoriesUpdatedEventArgs()
    {
    }
}
