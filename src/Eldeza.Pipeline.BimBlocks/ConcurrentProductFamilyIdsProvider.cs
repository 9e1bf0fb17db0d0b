using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Блок предоставления семейств изделия
/// </summary>
/// <typeparam name="TFacade">Тип фасада семейства</typeparam>
public sealed class ConcurrentProductFamilyIdsProvider<TFacade> :
    ConcurrentFamilyIdsProvider<ModelId, TFacade>,
    IConcurrentProductFamilyIdsProvider<TFacade>
    where TFacade : IFamilyFacadeBase
{
    /// <summary>
    /// Создаёт экземпляр ConcurrentProductFamilyIdsProvider
    /// </summary>
    /// <param name="productFamiliesProvider">Блок предоставления семейств компонента</param>
    /// <param name="familyFacadeSchema">Конкурентная схема фасадов семейств</param>
    public ConcurrentProductFamilyIdsProvider(
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IDependencyWithUpdatedState<IConcurrentAllFamiliesIdsOfProductProvider> productFamiliesProvider)
        : base(familyFacadeSchema, productFamiliesProvider)
    {
        // These checks run after the base constructor has already received the arguments, so a
        // null may fail inside the base class first.
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        Guard.ThrowIf.Argument.IsNull(productFamiliesProvider, nameof(productFamiliesProvider));
    }
}
