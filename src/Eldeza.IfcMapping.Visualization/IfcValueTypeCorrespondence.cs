/*
 * Pairs an Eldeza property type with an IFC type, flagging whether the pairing is the default.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.Visualization;

public sealed record IfcValueTypeCorrespondence(
    IfcMappingEldezaPropertyTypeInfo EldezaPropertyType,
    IfcTypeInfo IfcType,
    bool IsDefault);
