/*
 * Declares building additional property descriptions for a facade and a list of its family ids,
 * reading through a supplied repository read connection.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    internal interface IConcurrentAdditionalPropertiesBuilder
    {
        IReadOnlyList<IPropertyDescriptionData> BuildAdditionalProperties(
            FamilyFacadeId facadeId,
            IReadOnlyList<FamilyId> familyIds,
            IRepositoryReadConnection readConnection);
    }
}
