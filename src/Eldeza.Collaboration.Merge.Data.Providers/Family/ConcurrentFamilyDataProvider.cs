/*
 * Builds IFamilyData for a family by dispatching on its kind. A predefined family goes to the
 * predefined-family provider and a custom one goes to the custom-family provider. The two id-based
 * overloads narrow to the IReadOnlyFamily overload, so all requests end in the same type check.
 * The RepositoryObjectId overload does this by wrapping the id in a FamilyId, and the FamilyId
 * overload by loading the family through the read access.
 */
using System;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

using Prisarix.Common.Guard;

namespace Eldeza.Collaboration.Merge.Data.Providers.Family;

/// <summary>
/// One instance is shared within each lifetime scope tagged by IMergeSessionLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IMergeSessionLifetimeTag))]
internal sealed class ConcurrentFamilyDataProvider : IConcurrentFamilyDataProvider
{
    private readonly IConcurrentPredefinedFamilyDataProvider _predefinedFamilyDataProvider;

    private readonly IConcurrentCustomFamilyDataProvider _customFamilyDataProvider;

    public ConcurrentFamilyDataProvider(IConcurrentPredefinedFamilyDataProvider predefinedFamilyDataProvider,
        IConcurrentCustomFamilyDataProvider customFamilyDataProvider)
    {
        ThrowIf.Argument.IsNull(customFamilyDataProvider);
        ThrowIf.Argument.IsNull(predefinedFamilyDataProvider);

        _predefinedFamilyDataProvider = predefinedFamilyDataProvider;
        _customFamilyDataProvider = customFamilyDataProvider;
    }

    public IFamilyData GetData(RepositoryObjectId familyId, ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(familyId);

        // Converting to FamilyId reuses the loading path below instead of repeating it.
        return GetData(new FamilyId(familyId), readAccess);
    }

    public IFamilyData GetData(FamilyId familyId, ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);

        var readOnlyFamily = readAccess.GetFamily(familyId);

        return GetData(readOnlyFamily, readAccess);
    }

    public IFamilyData GetData(IReadOnlyFamily family, ModelsRepository.Connection.IRepositoryReadAccess readAccess)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(family);

        // The predefined check comes first, so a family matching both interfaces is treated as
        // predefined.
        if (family is ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily predefinedFamily)
            return _predefinedFamilyDataProvider.GetData(predefinedFamily, readAccess);

        if (family is IReadOnlyCustomFamily customFamily)
            return _customFamilyDataProvider.GetData(customFamily, readAccess);

        // A family matching neither interface ends here as an InvalidOperationException.
        throw new InvalidOperationException("Family is nor predefined neither custom");
    }
}
