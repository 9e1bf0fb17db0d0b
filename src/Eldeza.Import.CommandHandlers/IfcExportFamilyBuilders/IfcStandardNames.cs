/*
 * Shared IFC name constants: the Name and LongName property names, five object class names and two
 * string type names, each created once as a static value.
 */
using System.ComponentModel;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

/// <summary>
/// Marked not localizable because these strings are IFC identifiers, not user-facing text.
/// </summary>
[Localizable(false)]
public static class IfcStandardNames
{
    public static readonly IfcPropertyName Name = new("Name");

    public static readonly IfcPropertyName LongName = new("LongName");

    /// <summary>
    /// nameof makes each value equal to its field name, for example the text IfcBuilding.
    /// </summary>
    public static readonly IfcObjectClass IfcBuilding = new(nameof(IfcBuilding));

    public static readonly IfcObjectClass IfcBuildingStorey = new(nameof(IfcBuildingStorey));

    public static readonly IfcObjectClass IfcSpace = new(nameof(IfcSpace));

    public static readonly IfcObjectClass IfcSystem = new(nameof(IfcSystem));

    public static readonly IfcObjectClass IfcDistributionSystem = new(nameof(IfcDistributionSystem));

    /// <summary>
    /// The IFC string types whose values are limited in length.
    /// </summary>
    public static readonly IfcTypeInfo IfcLabel = new(nameof(IfcLabel));

    public static readonly IfcTypeInfo IfcIdentifier = new(nameof(IfcIdentifier));
}
