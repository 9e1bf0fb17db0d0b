/*
 * Covariant typed read-only view of a predefined family: its id, facade and underlying repository
 * object.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IReadOnlyPredefinedFamily<out TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    FamilyId Id { get; }

    IReadOnlyPredefinedFamily AsRepositoryObject();

    TFacade Facade();
}
