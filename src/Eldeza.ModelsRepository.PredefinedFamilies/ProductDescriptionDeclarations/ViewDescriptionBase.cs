using JetBrains.Annotations;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

/// <summary>
/// Базовый класс для реализации сгенерированных - не предполагается реализовывать в ручную.
/// </summary>
[MeansImplicitUse(ImplicitUseTargetFlags.WithMembers)]
public abstract class ViewDescriptionBase : IViewDescription
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="id">Объект продукта.</param>
    /// <param name="viewType">Тип представления.</param>
    protected ViewDescriptionBase(RepositoryObjectId id, Type viewType)
    {
        Guard.ThrowIf.Argument.IsNull(id);
        Guard.ThrowIf.Argument.IsNull(viewType);

        // The view id wraps only the product id, and ViewType plays no part in it.
        Id = new ViewId(id);
        ViewType = viewType;
    }

    /// <inheritdoc cref="Type"/>
    public Type ViewType { get; }

    /// <inheritdoc cref="Id"/>
    public ViewId Id { get; }
}
