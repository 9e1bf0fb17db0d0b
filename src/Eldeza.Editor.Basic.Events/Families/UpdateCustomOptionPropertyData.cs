/*
 * Holds the new values for a property in a custom option: a name, a category name, a clarification
 * and the list of allowed CustomEnumValue entries. It is the payload of
 * UpdatePropertyInCustomOptionCommand.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.Editor.Basic.Events.Families;

public sealed class UpdateCustomOptionPropertyData
{
    public UpdateCustomOptionPropertyData(
        string name,
        string categoryName,
        string clarification,
        IReadOnlyList<CustomEnumValue> rangeValidValues)
    {
        // The three strings must be non-null, while rangeValidValues is stored without a check and
        // may be null.
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(categoryName);
        Guard.ThrowIf.Argument.IsNull(clarification);
        Name = name;
        CategoryName = categoryName;
        Clarification = clarification;
        RangeValidValues = rangeValidValues;
    }

    public string Name { get; }
    public string CategoryName { get; }
    public string Clarification { get; }
    public IReadOnlyList<CustomEnumValue> RangeValidValues { get; }
}
