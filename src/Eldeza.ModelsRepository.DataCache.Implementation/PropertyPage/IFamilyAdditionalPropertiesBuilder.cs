/*
 * Declares a builder tied to a single facade that exposes its FacadeId and builds additional
 * property descriptions for family ids through a read connection.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage;

internal interface IFamilyAdditionalPropertiesBuilder
{
    FamilyFacadeId FacadeId { get; }

    IReadOnlyList<IPropertyDescriptionData> BuildAdditionalProperties(
        IReadOnlyList<FamilyId> familyIds,
        IRepositoryReadConnection readConnection);
}
