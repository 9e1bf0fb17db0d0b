/*
 * Extends transient family identification with a lookup that returns the repository object id for
 * a predefined family description.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal interface IConcurrentPredefinedTransientFamilyIdProvider : IConcurrentTransientFamilyIdentificationService
{
     RepositoryObjectId GetObjectId( IPredefinedFamilyDescription familyDescription );
}
