namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Contains value of IFC component property and information, if property value is unlocked in IFC component instance.
/// </summary>
/// <typeparam name="TValue">Type of a reference type property value.</typeparam>
/// <param name="Value">IFC component property value.</param>
/// <param name="IsUnlocked">
/// If the property value is unlocked, the individual instances of the IFC component can have
/// different values of this property.
/// </param>
internal readonly record struct ComponentPropertyValue<TValue> (TValue? Value, bool IsUnlocked)
    where TValue : class;
