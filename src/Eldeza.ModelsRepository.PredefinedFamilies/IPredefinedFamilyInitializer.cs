/*
 * The non-generic base exposes the facade type, and the generic form initializes that facade
 * through a properties setter.
 */
namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IPredefinedFamilyInitializer
{
    Type FacadeType { get; }
}

public interface IPredefinedFamilyInitializer<TFacade>
    : IPredefinedFamilyInitializer
    where TFacade : IPredefinedFamilyFacade
{
    void Initialize(IFamilyFacadePropertiesSetter<TFacade> familyInitializer);
}
