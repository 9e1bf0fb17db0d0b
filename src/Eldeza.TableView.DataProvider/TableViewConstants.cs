namespace Eldeza.TableView.DataProvider
{
    /// <summary>Some useful constans.</summary>
    public static class TableViewConstants
    {
        /// <summary>Converts zero-based index to formatted counter placeholder.</summary>
        /// <param name="index">Zero-based index.</param>
        /// <returns>Counter placeholder.</returns>
        public static string GetCounterFormattedIndex(int index)
        {
            // Doubled braces emit literal braces, so index 3 gives "{CW.3}".
            return $"{{CW.{index}}}";
        }
    }
}
