namespace Eldeza.GraphicSymbol.Gui
{
    /// <summary>
    /// Implements logic to solve the conflict between the existing file and the current file.
    /// </summary>
    internal interface IConcurrentGraphicSymbolConflictResolver
    {
        /// <summary>
        /// The returned data may differ from the argument, for example by path when both files are
        /// kept.
        /// </summary>
        GraphicSymbolData SaveGraphicSymbolData(GraphicSymbolData data);
    }
}
