using JetBrains.Annotations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Базовый класс для реализации сгенерированных - не предполагается реализовывать в ручную!.
/// </summary>
[MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
public abstract class ProductDescriptionBase : IProductDescription
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="id">id изделия.</param>
    protected ProductDescriptionBase(RepositoryObjectId id)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        // The id is set once here and never changes afterwards. Generated subclasses must pass it
        // through this constructor.
        Id = id;
    }

    /// <summary>
    /// Идентификатор продукта.
    /// </summary>
    public RepositoryObjectId Id { get; }
}
