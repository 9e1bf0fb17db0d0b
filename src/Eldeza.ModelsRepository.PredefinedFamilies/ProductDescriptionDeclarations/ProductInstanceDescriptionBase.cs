using JetBrains.Annotations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Базовая реализация для состояний изделий - не предполагается реализовывать в ручную!.
/// </summary>
[MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
public abstract class ProductInstanceDescriptionBase : IProductInstanceDescription
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    protected ProductInstanceDescriptionBase(ProductInstanceId id)
    {
        // Unlike the other description bases, the id is not null-checked.
        Id = id;
    }

    /// <summary>
    /// Идентификатор состояния изделия.
    /// </summary>
    public ProductInstanceId Id { get; }
}
