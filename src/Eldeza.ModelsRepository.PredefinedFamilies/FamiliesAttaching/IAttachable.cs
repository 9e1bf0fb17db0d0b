/*
 * Lets a single predefined family be attached, returning a setter for its transient properties.
 */
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ModelsRepository.PredefinedFamilies.FamiliesAttaching;

public interface IAttachable<TFamily>
    where TFamily : IPredefinedFamilyFacade, ISingleFamilyFacade
{
    ITransientFamilyFacadePropertiesSetter<TFamily> EnsureAttached();
}
