/*
 * Event data for a symbol whose hierarchy changed: its new data plus the previous hierarchy, which
 * is needed to find its old node in the tree.
 */
using System;

namespace Eldeza.GraphicSymbol.Gui;

public sealed class GraphicSymbolHierarchyChangedEventArgs : System.EventArgs
{
    internal GraphicSymbolHierarchyChangedEventArgs(GraphicSymbolData data, string oldHierarchy)
    {
        // Both values are required, because the tree removal splits OldHierarchy.
        Guard.ThrowIf.Argument.IsNull(oldHierarchy);
        Guard.ThrowIf.Argument.IsNull(data);

        Data = data;
        OldHierarchy = oldHierarchy;
    }

    public GraphicSymbolData Data { get; }

    public string OldHierarchy { get; }
}
