/*
 * Presents a component family as one instance sees it: properties come from the component family,
 * with values replaced by the instance's own values where it has them. Only the own values are
 * stored here, so instances without own values can share one object.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.IfcStructureBuilding;

public sealed class IfcComponentInstanceFamily
{
    #region Backing fields

    private readonly IfcComponentFamily _componentFamily;
    private readonly ConstantDictionary<DataValueFieldId, object> _ownValues;

    #endregion

    internal IfcComponentInstanceFamily (IfcComponentFamily componentFamily, ConstantDictionary<DataValueFieldId, object> ownValues)
    {
        Guard.ThrowIf.Argument.IsNull (componentFamily);
        Guard.ThrowIf.Argument.IsStructNotInitialized (ownValues.IsValid);

        _componentFamily = componentFamily;
        _ownValues = ownValues;
    }

    /// <inheritdoc cref="IFamilyDescription.FacadeId"/>
    public FamilyFacadeId FacadeId => _componentFamily.FacadeId;

    /// <summary>
    /// Recomputed on every enumeration; it yields the component family's properties in the same
    /// order and count.
    /// </summary>
    public IEnumerable<IfcProperty> Properties => GetProperties ();

    /// <summary>
    /// Yields the component's properties, each with the instance's own value where it has one.
    /// </summary>
    private IEnumerable<IfcProperty> GetProperties ()
    {
        foreach (IfcProperty property in _componentFamily.Properties) {
            // The unlock flag always comes from the component property, even when the value is
            // overridden.
            yield return _ownValues.TryGetValue (property.PropertyId, out object? ownValue)
                ? new IfcProperty (property.PropertyId, ownValue, property.IsUnlocked)
                : property;
        }
    }
}
