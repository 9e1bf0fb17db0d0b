// Stands in for ValidatablePoint of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
namespace Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor
{
    /// <summary>
    /// A chart point: its X and Y values, each with whether its axis takes it.
    /// </summary>
    public sealed class ValidatablePoint
    {
        public ValidatablePoint(ValidatableValue x, ValidatableValue y)
        {
            X = x;
            Y = y;
        }

        public ValidatableValue X { get; }

        public ValidatableValue Y { get; }
    }
}
