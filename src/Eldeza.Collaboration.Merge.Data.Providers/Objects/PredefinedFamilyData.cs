/*
 * Value-equal record for a predefined family: its description, typed id, data type, owner with
 * kind, and an optional template that may be null.
 */
using Eldeza.Collaboration.Merge.Data.Objects;
using Eldeza.ModelsRepository.DataProvider;
using JetBrains.Annotations;

namespace Eldeza.Collaboration.Merge.Data.Providers.Objects;

[PublicAPI]
internal sealed record PredefinedFamilyData(
        IPredefinedFamilyDescriptionData FamilyDescription,
        FamilyId Id,
        DataTypeId DataTypeId,
        FamilyOwnerDataWithKind Owner,
        IPredefinedFamilyData? Template
    ) :
    IPredefinedFamilyData
{
    IFamilyDescriptionData IFamilyData.FamilyDescription { get; } =
        FamilyDescription;

    /// <summary>
    /// Untyped form of the typed family id, for the repository-object interface.
    /// </summary>
    InstanceId IRepositoryObjectData.Id =>
        Id.AsUntyped();
}
