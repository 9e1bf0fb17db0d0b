/*
 * Maps in both directions between facade interface types, facade ids and family descriptions, for
 * predefined and custom families. It also lists the facade ids that belong to a base type.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IConcurrentFamilyFacadeSchema
{
    ConstantList<IPredefinedFamilyDescription> PredefinedFamilyDescriptions { get; }

    /// <summary>
    /// Both predefined description lookups have a nullable result, so a miss must be handled by the
    /// caller.
    /// </summary>
    IPredefinedFamilyDescription? GetPredefinedFamilyDescription(Type ifaceType);

    IPredefinedFamilyDescription? GetPredefinedFamilyDescription(FamilyFacadeId facadeId);

    IFamilyFacadeInformationProvider? GetCustomFamilyDescription(Type ifaceType);

    /// <summary>
    /// The result is declared non-null whenever ifaceType is non-null, so callers passing a known
    /// type need no null check.
    /// </summary>
    [return: NotNullIfNotNull(nameof(ifaceType))]
    FamilyFacadeId? GetCustomFamilyDescriptionId(Type ifaceType);

    [return: NotNullIfNotNull(nameof(facadeId))]
    Type? GetTypeByFamilyId(FamilyFacadeId facadeId);

    RepositoryObjectId GetPredefinedTransientFamilyId(IPredefinedFamilyDescription familyDescription);

    ConstantList<FamilyFacadeId> GetFacadeIdsByBaseType(Type baseType);
}
