using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

/// <summary>
/// Creates the facade of one family interface over a family; implemented by the types that
/// <see cref="IConcurrentFamilyFacadeImplementationGenerator"/> emits, hence public.
/// </summary>
public interface IFamilyFacadeCreator<out TFacade>
    where TFacade : IFamilyFacadeBase
{
    TFacade CreateInstance(IReadOnlyFamily family);
}
