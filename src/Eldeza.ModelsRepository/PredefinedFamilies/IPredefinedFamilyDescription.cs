/*
 * Family description that also serves as facade information, adding its list of predefined
 * property descriptions.
 */
using Eldeza.ModelsRepository.Families;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IPredefinedFamilyDescription : IFamilyDescription, IFamilyFacadeInformationProvider
{
    IReadOnlyList<IPredefinedFamilyPropertyDescription> PredefinedProperties { get; }
}
