/*
 * Base for per-version providers: it exposes the classes, standard properties and type constraints
 * of the IFC schema version that a subclass passes in. Each of these is read from the shared
 * definitions schema.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.IfcMapping.Visualization;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping.StandardDefinitions;

[System.ComponentModel.Localizable(isLocalizable: false)]
internal abstract class VersionSpecificIfcDefinitionsProvider : IVersionSpecificIfcDefinitionsProvider
{
    private readonly IConcurrentIfcStandardDefinitionsSchema _standardDefinitionsSchema;

    protected VersionSpecificIfcDefinitionsProvider(IfcVersion schemaVersion, IConcurrentIfcStandardDefinitionsSchema standardDefinitionsSchema)
    {
        Guard.ThrowIf.Argument.IsNull(standardDefinitionsSchema);
        _standardDefinitionsSchema = standardDefinitionsSchema;
        SchemaVersion = schemaVersion;
    }

    public IfcVersion SchemaVersion { get; }

    public ConstantDictionary<IfcObjectClass, IfcClassInfo> Classes => StandardDefinitions.Classes;

    public StandardIfcProperties StandardProperties => StandardDefinitions.StandardProperties;

    public ConstantDictionary<IfcPropertyInfo, IfcTypeInfo> PropertyTypeConstraints => StandardDefinitions.PropertyTypeConstraints;

    /// <summary>
    /// Not cached here: every access to Classes, StandardProperties or PropertyTypeConstraints asks
    /// the schema again for this version, so any reuse depends on what the schema returns.
    /// </summary>
    private IfcStandardDefinitions StandardDefinitions => _standardDefinitionsSchema.GetStandardDefinitions(SchemaVersion);
}
