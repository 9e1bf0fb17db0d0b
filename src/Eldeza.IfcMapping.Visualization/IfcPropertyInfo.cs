/*
 * Value types naming an IFC property, with an optional owning property set.
 */
using Eldeza.Functional;

namespace Eldeza.IfcMapping.Visualization;

public readonly record struct IfcPropertyInfo(Optional<IfcPropertySetInfo> PropertySetInfo, string PropertyName);

public readonly record struct IfcPropertySetInfo(string Name);
