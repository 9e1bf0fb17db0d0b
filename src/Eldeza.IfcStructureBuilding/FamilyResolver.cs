/*
 * Builds the family data of an IFC component and of each of its instances.
 * ResolveComponentFamilies collects each distinct family found on the component's instances and on
 * the component itself. For every property it then resolves a component value and an unlock flag
 * from all instances' values and the component's own value. ResolveInstanceFamilies takes that
 * result and pairs each component family with the instance's family of the same facade id. It
 * yields one instance family per component family, in the same order, even when the instance lacks
 * that family.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcStructureBuilding;

/// <summary>
/// Functions for resolving IFC component and IFC instance families.
/// </summary>
internal static class FamilyResolver
{
    public static ConstantList<ComponentFamilyForInstances> ResolveComponentFamilies (IfcObjectInfo.IfcComponentInfo component)
    {
        Guard.ThrowIf.Argument.IsNull (component);

        ConstantList<ComponentFamilyForInstances>.Builder builder =
            ConstantList.CreateBuilder<ComponentFamilyForInstances> (0);
        // Deduplicates by facade id, and the first occurrence's description is the one used.
        // Families seen on instances are therefore ordered before families that only the component
        // carries.
        HashSet<FamilyFacadeId> addedFamilies = new ();

        foreach (IfcObjectInfo.IfcFamilyInfo family in GetFamiliesOfInstancesThenOwnFamilies (component)) {
            if (!addedFamilies.Add (family.FacadeId)) {
                continue;
            }
            builder.Add (new (ResolveComponentFamily (family.FamilyDescription, component)));
        }
        return builder.MoveToConstant ();
    }

    public static ConstantList<IfcComponentInstanceFamily> ResolveInstanceFamilies 
        (ConstantList<ComponentFamilyForInstances> componentFamilies, IfcObjectInfo.IfcInstanceInfo instance)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized (componentFamilies.IsValid);
        Guard.ThrowIf.Argument.IsNull (instance);

        ConstantList<IfcComponentInstanceFamily>.Builder builder =
            ConstantList.CreateBuilder<IfcComponentInstanceFamily> (componentFamilies.Count);

        foreach (ComponentFamilyForInstances componentFamily in componentFamilies) {
            // FindFamily gives null when the instance lacks this family; ResolveInstanceFamily
            // then returns the shared instance family without own values.
            builder.Add (componentFamily.ResolveInstanceFamily (FindFamily (instance.Families, componentFamily.ComponentFamily.FacadeId)));
        }
        return builder.MoveToConstant ();
    }

    #region Private methods

    private static IfcComponentFamily ResolveComponentFamily (IFamilyDescription familyDescription, IfcObjectInfo.IfcComponentInfo component)
    {
        FamilyFacadeId familyFacadeId = familyDescription.FacadeId;
        IfcObjectInfo.IfcFamilyInfo? componentFamily = FindFamily (component.OwnFamilies, familyFacadeId);
        ConstantList<IfcProperty>.Builder properties = ConstantList.CreateBuilder<IfcProperty> (0);

        foreach (Eldeza.ModelsRepository.ObjectsProperties.IPropertyDescription property in familyDescription.Properties) {
            DataValueFieldId propertyFieldId = property.PropertyId;
            // Receives one value per instance, null where the instance lacks the family or the
            // property value.
            MultipleInstancePropertyValue<object> instanceValues = default;

            foreach (IfcObjectInfo.IfcInstanceInfo instance in component.Instances) {
                instanceValues.Add (FindValue (FindFamily (instance.Families, familyFacadeId), propertyFieldId));
            }
            // The first argument is the component's own value, null when the component lacks the
            // family or the value. The second argument is false only for properties whose
            // LockState is AlwaysLock.
            ComponentPropertyValue<object> value = instanceValues.ResolveComponentValue (FindValue (componentFamily, propertyFieldId),
                property.LockState != LockState.AlwaysLock);

            properties.Add (new (propertyFieldId, value.Value, value.IsUnlocked));
        }
        return new (familyDescription, properties.MoveToConstant ());
    }

    /// <summary>
    /// A lazy sequence: the first instance's families come first, and families held only by the
    /// component come last.
    /// </summary>
    private static IEnumerable<IfcObjectInfo.IfcFamilyInfo> GetFamiliesOfInstancesThenOwnFamilies (IfcObjectInfo.IfcComponentInfo component)
    {
        foreach (IfcObjectInfo.IfcInstanceInfo instance in component.Instances) {
            foreach (IfcObjectInfo.IfcFamilyInfo family in instance.Families.Values) {
                yield return family;
            }
        }
        foreach (IfcObjectInfo.IfcFamilyInfo family in component.OwnFamilies.Values) {
            yield return family;
        }
    }

    private static IfcObjectInfo.IfcFamilyInfo? FindFamily 
        (Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary<FamilyFacadeId, IfcObjectInfo.IfcFamilyInfo> families, FamilyFacadeId facadeId)
    {
        if (!families.TryGetValue (facadeId, out IfcObjectInfo.IfcFamilyInfo? family)) {
            return null;
        }
        return family;
    }

    private static object? FindValue (IfcObjectInfo.IfcFamilyInfo? family, DataValueFieldId propertyId)
    {
        if (family == null || !family.PropertyValuesByDataValueFieldId.TryGetValue (propertyId, out object? value)) {
            return null;
        }
        return value;
    }

    #endregion
}
