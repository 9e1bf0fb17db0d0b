/*
 * Turns the gathered component infos into an IfcModelStructure. For each component it resolves the
 * families once, builds the component from them, and then builds one instance record per instance
 * info from those same families. Components therefore keep input order, and each component's
 * instances follow one another in the flat instance list. Afterwards it derives two IfcGuid maps
 * from the components and the int-keyed relation dictionaries: instance to level and level to
 * building. Finally it moves the builders into constant lists for the result.
 */
using Eldeza.IfcStructureBuilding.IfcObjectInfo;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.IfcStructureBuilding;

internal static class IfcModelStructureBuilder
{
    public static IfcModelStructure BuildStructure(ReadOnlyList<IfcComponentInfo> components,
        IReadOnlyDictionary<int, int> decomposesRelations, IReadOnlyDictionary<int, int> containedInRelations,
        IReadOnlyDictionary<int, int> fillsOrVoidsRelations)
    {
        // The components list is a struct; a default value is rejected here, while an empty list
        // gives an empty structure.
        Guard.ThrowIf.Argument.IsStructNotInitialized(components.IsValid);
        Guard.ThrowIf.Argument.IsNull(decomposesRelations);
        Guard.ThrowIf.Argument.IsNull(containedInRelations);
        Guard.ThrowIf.Argument.IsNull(fillsOrVoidsRelations);

        ConstantList<IfcComponent>.Builder componentsBuilder =
            ConstantList.CreateBuilder<IfcComponent>(components.Count);
        // The total instance count is not known up front, so this builder starts at capacity zero
        // and grows.
        ConstantList<IfcComponentInstance>.Builder instancesBuilder = ConstantList.CreateBuilder<IfcComponentInstance>(0);

        foreach (IfcComponentInfo component in components)
        {
            // The families are resolved once per component and shared by BuildComponent and by
            // every BuildComponentInstance call for that component.
            ConstantList<ComponentFamilyForInstances> componentFamilies =
                FamilyResolver.ResolveComponentFamilies(component);
            IfcComponent item = BuildComponent(component, componentFamilies);
            componentsBuilder.Add(item);

            foreach (IfcInstanceInfo instance in component.Instances)
            {
                instancesBuilder.Add(BuildComponentInstance(item, componentFamilies, instance));
            }
        }

        ConstantDictionary<IfcGuid, IfcGuid> instanceToLevelRelations =
            IfcHierarchyRelationsBuilder.BuildInstanceInLevelRelations(components, decomposesRelations,
                containedInRelations, fillsOrVoidsRelations);
        // Unlike the instance-to-level map, the level-to-building map is built without the
        // fills-or-voids relations.
        ConstantDictionary<IfcGuid, IfcGuid> levelsToBuildingRelations =
            IfcHierarchyRelationsBuilder.BuildLevelInBuildingRelations(components, decomposesRelations,
                containedInRelations);

        return new IfcModelStructure(componentsBuilder.MoveToConstant(), instancesBuilder.MoveToConstant(),
            instanceToLevelRelations, levelsToBuildingRelations);
    }

    private static IfcComponent BuildComponent(IfcComponentInfo component,
        ConstantList<ComponentFamilyForInstances> componentFamilies)
    {
        return new IfcComponent(new IfcComponentId(component.IfcGlobalId), GetFamilies(componentFamilies),
            GraphicShellsResolver.ResolveComponentShells(component));
    }

    private static IfcComponentInstance BuildComponentInstance(IfcComponent component,
        ConstantList<ComponentFamilyForInstances> componentFamilies, IfcInstanceInfo instance)
    {
        // The component id comes from the built IfcComponent, whose IfcGlobalId BuildComponent
        // took from the component info.
        return new IfcComponentInstance(new IfcComponentInstanceId(instance.IfcGlobalId),
            new IfcComponentId(component.IfcGlobalId),
            FamilyResolver.ResolveInstanceFamilies(componentFamilies, instance),
            GraphicShellsResolver.ResolveInstanceShells(component, instance));
    }

    /// <summary>
    /// Unwraps each ComponentFamilyForInstances to its ComponentFamily, keeping order and count;
    /// empty input gives an empty list.
    /// </summary>
    private static ConstantList<IfcComponentFamily> GetFamilies(
        ConstantList<ComponentFamilyForInstances> componentFamilies)
    {
        ConstantList<IfcComponentFamily>.Builder componentFamilyBuilder =
            ConstantList.CreateBuilder<IfcComponentFamily>(componentFamilies.Count);

        foreach (var componentFamily in componentFamilies)
        {
            componentFamilyBuilder.Add(componentFamily.ComponentFamily);
        }

        return componentFamilyBuilder.MoveToConstant();
    }
}
