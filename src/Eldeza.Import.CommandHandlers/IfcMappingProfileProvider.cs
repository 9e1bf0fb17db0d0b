/*
 * Resolves an IFC mapping profile for a requested IFC version from a product stored in the
 * repository. Failures are reported to an errors collector and signalled by a false result, not by
 * exceptions. Import returns the resolved profile as is. Export merges it into the caller's
 * profile selection through WithProfile. Both paths share TryGetMappingProfile: it loads the
 * product, converts it with the concurrent by-product provider, forwards that provider's issues,
 * and picks the entry for the requested version.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.Attributes;
using IIfcMappingProfileProvider = Eldeza.IfcMapping.DataBuilding.IIfcMappingProfileProvider;

namespace Eldeza.Import.CommandHandlers;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class IfcMappingProfileProvider : IIfcMappingProfileProvider
{
    private readonly Eldeza.IfcMapping.DataBuilding.IConcurrentIfcMappingProfileByProductProvider _mappingProfileByProductProvider;

    public IfcMappingProfileProvider(
        Eldeza.IfcMapping.DataBuilding.IConcurrentIfcMappingProfileByProductProvider mappingProfileByProductProvider)
    {
        Guard.ThrowIf.Argument.IsNull(mappingProfileByProductProvider);
        _mappingProfileByProductProvider = mappingProfileByProductProvider;
    }

    public bool TryGetMappingProfileForImport(
        IRepositoryReadAccess readConnection,
        ProductId profileId,
        IfcVersion ifcVersion,
        Eldeza.Utils.IErrorsCollector errorsCollector,
        [MaybeNullWhen(false)] out Eldeza.IfcMapping.IIfcMappingProfile mappingProfile)
    {
        Guard.ThrowIf.Argument.IsNull(readConnection);
        Guard.ThrowIf.Argument.IsNull(errorsCollector);

        // profileId is not null-checked here; a missing product is reported by the helper as an
        // error instead.
        return TryGetMappingProfile(readConnection, profileId, ifcVersion, errorsCollector, out mappingProfile);
    }

    public bool TryGetMappingProfileForExport(
        IRepositoryReadAccess readConnection,
        Eldeza.IfcMapping.IfcExportProfileSelection profileSelection,
        IfcVersion ifcVersion,
        Eldeza.Utils.IErrorsCollector errorsCollector,
        [MaybeNullWhen(false)] out Eldeza.IfcMapping.IfcExportProfileSettings profileSettings)
    {
        Guard.ThrowIf.Argument.IsNull(profileSelection);
        Guard.ThrowIf.Argument.IsNull(readConnection);
        Guard.ThrowIf.Argument.IsNull(errorsCollector);

        var profileId = profileSelection.ProfileId;
        // On failure the helper has already added the error message, so nothing more is reported
        // here.
        if (!TryGetMappingProfile(readConnection, profileId, ifcVersion, errorsCollector, out var mappingProfile))
        {
            profileSettings = null;
            return false;
        }

        // The selection keeps its own settings and only receives the resolved profile.
        profileSettings = profileSelection.WithProfile(mappingProfile);
        return true;
    }

    private bool TryGetMappingProfile(
        IRepositoryReadAccess readConnection,
        ProductId profileId,
        IfcVersion ifcVersion,
        Eldeza.Utils.IErrorsCollector errorsCollector,
        [MaybeNullWhen(false)] out Eldeza.IfcMapping.IIfcMappingProfile mappingProfile)
    {
        // A missing product adds a single message and returns before any conversion is attempted.
        if (!readConnection.TryGetProduct(profileId, out var profile))
        {
            errorsCollector.Add(Resources.Strings.MappingProfileNotFound);
            
            mappingProfile = null;
            return false;
        }

        var mappingData = _mappingProfileByProductProvider.GetIfcMappingData(profile);

        // Issues are forwarded before the version check, so even a successful call can leave
        // messages in the collector.
        foreach (var issue in mappingData.Issues)
            errorsCollector.Add(issue);
        
        // A profile product can hold profiles for several IFC versions. If the requested version
        // is absent, the error message names that version.
        if (!mappingData.Profiles.TryGetValue(ifcVersion, out var profileVersion))
        {
            errorsCollector.Add(
                Resources.Strings.MappingProfileDoesNotContainSuitableVersion(ifcVersion));
            
            mappingProfile = null;
            return false;
        }

        mappingProfile = profileVersion;
        return true;
    }
}
