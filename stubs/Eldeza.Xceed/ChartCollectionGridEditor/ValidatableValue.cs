// Stands in for a point's axis value of the maker's copy of the Xceed WPF toolkit (Eldeza.Xceed, not served).
namespace Eldeza.Xceed.Wpf.Toolkit.ChartCollectionGridEditor
{
    /// <summary>
    /// One axis value of a chart point and whether its axis takes it.
    /// </summary>
    public readonly struct ValidatableValue
    {
        public ValidatableValue(double value, bool isValid)
        {
            Value = value;
            IsValid = isValid;
        }

        public double Value { get; }

        public bool IsValid { get; }
    }
}
