namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Установщик свойств семейства, ещё не присоединённого к состоянию изделия; его изменения откладываются до присоединения.
/// </summary>
public interface ITransientFamilyFacadePropertiesSetter;

/// <inheritdoc cref="ITransientFamilyFacadePropertiesSetter"/>
public interface ITransientFamilyFacadePropertiesSetter<TFacade>
    : ITransientFamilyFacadePropertiesSetter,
      IFamilyFacadePropertiesSetterBase<TFacade, ITransientFamilyFacadePropertiesSetter<TFacade>>
    where TFacade : IPredefinedFamilyFacade, ISingleFamilyFacade;
