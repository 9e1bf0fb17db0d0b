/*
 * Wraps one resolved component family and hands out per-instance views of it. The constructor
 * checks the family's properties once for any unlocked one and prebuilds a shared instance family
 * with no own values. ResolveInstanceFamily returns that shared object when the instance has no
 * matching family, when the family has no unlocked property, or when no unlocked property has a
 * value on the instance. Otherwise it builds a new instance family holding only the unlocked
 * values it found.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

internal sealed class ComponentFamilyForInstances
{
    #region Backing fields

    /// <summary>
    /// Computed once, so ResolveInstanceFamily can skip the property loop for fully locked
    /// families.
    /// </summary>
    private readonly bool _hasUnlockedProperties;
    private readonly IfcComponentInstanceFamily _instanceFamilyWithoutOwnValues;

    #endregion

    public ComponentFamilyForInstances (IfcComponentFamily componentFamily)
    {
        Guard.ThrowIf.Argument.IsNull (componentFamily);
        ComponentFamily = componentFamily;
        _hasUnlockedProperties = ContainsUnlockedProperty (componentFamily.Properties);
        _instanceFamilyWithoutOwnValues = new IfcComponentInstanceFamily (componentFamily, ConstantDictionary<DataValueFieldId, object>.Empty);
    }

    public IfcComponentFamily ComponentFamily { get; }

    public IfcComponentInstanceFamily ResolveInstanceFamily (IfcObjectInfo.IfcFamilyInfo? instanceFamily)
    {
        if (instanceFamily == null || !_hasUnlockedProperties) {
            return _instanceFamilyWithoutOwnValues;
        }

        ConstantDictionary<DataValueFieldId, object>.Builder builder = ConstantDictionary.CreateBuilder<DataValueFieldId, object> (0);
        foreach (IfcProperty property in ComponentFamily.Properties) {
            if (!property.IsUnlocked) {
                continue;
            }

            // Locked properties, and unlocked ones the instance leaves out, fall back to the
            // component value inside IfcComponentInstanceFamily.
            if (instanceFamily.PropertyValuesByDataValueFieldId.TryGetValue (property.PropertyId, out object value)) {
                builder.Add (property.PropertyId, value);
            }
        }
        ConstantDictionary<DataValueFieldId, object> ownValues = builder.MoveToConstant ();

        if (ownValues.Count == 0) {
            return _instanceFamilyWithoutOwnValues;
        }
        return new IfcComponentInstanceFamily (ComponentFamily, ownValues);
    }

    private static bool ContainsUnlockedProperty (ConstantList<IfcProperty> properties)
    {
        foreach (IfcProperty ifcProperty in properties) {
            if (ifcProperty.IsUnlocked) {
                return true;
            }
        }

        return false;
    }
}
