/*
 * Typed wrappers over predefined families. Attached regular and transient families both expose id,
 * facade, presence and the underlying repository object, but edit through a regular or a transient
 * setter respectively. A not-attached transient family offers only an editable facade.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

public interface IPredefinedFamily<TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    IFamilyFacadePropertiesSetter<TFacade> EditableFacade();
    FamilyId Id { get; }
    IPredefinedFamily AsRepositoryObject();
    TFacade Facade();
    Presence<TFacade> AsPresence();
}

public interface IPredefinedNotAttachedTransientFamily<TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    IFamilyFacadePropertiesSetter<TFacade> EditableFacade();
}

public interface IPredefinedTransientFamily<TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    IFamilyFacadePropertiesSetter<TFacade> TransientEditableFacade();
    FamilyId Id { get; }
    IPredefinedFamily AsRepositoryObject();

    TFacade Facade();

    Presence<TFacade> AsPresence();
}
