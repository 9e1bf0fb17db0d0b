/*
 * Record bundling the IFC classes, the standard properties and the declared value type of each
 * property that has one.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.IfcMapping.Visualization;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.StandardDefinitions;

internal sealed record IfcStandardDefinitions(
    ConstantDictionary<IfcObjectClass, IfcClassInfo> Classes,
    StandardIfcProperties StandardProperties,
    ConstantDictionary<IfcPropertyInfo, IfcTypeInfo> PropertyTypeConstraints
);
