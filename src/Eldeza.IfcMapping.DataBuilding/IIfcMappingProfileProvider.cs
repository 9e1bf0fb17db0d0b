using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;

namespace Eldeza.IfcMapping.DataBuilding;

/// <summary>
/// Gives the version of an IFC mapping profile product that an import or an export of one IFC schema version applies.
/// </summary>
public interface IIfcMappingProfileProvider
{
    /// <summary>
    /// The profile's rules for the schema version; on false the collector says why (no such product, no such version).
    /// </summary>
    bool TryGetMappingProfileForImport(IRepositoryReadAccess readConnection, ProductId profileId, IfcVersion ifcVersion,
        IErrorsCollector errorsCollector, [MaybeNullWhen(false)] out IIfcMappingProfile mappingProfile);

    /// <summary>
    /// The selected profile's settings with its rules for the schema version; on false the collector says why.
    /// </summary>
    bool TryGetMappingProfileForExport(IRepositoryReadAccess readConnection, IfcExportProfileSelection profileSelection, IfcVersion ifcVersion,
        IErrorsCollector errorsCollector, [MaybeNullWhen(false)] out IfcExportProfileSettings profileSettings);
}
