namespace Eldeza.ServerUtils.Trace;

using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;

using Prisarix.Common.CodeConventions.Attributes;

/// <summary>
/// Задает объект контейнера <see cref="IProduct"/> и объект представления контейнера <see cref="IProductView"/>.
/// </summary>
/// <remarks>
/// Особенности использования:
/// <list type="bullet">
/// <item>
/// Структура используется при размещении дочернего объекта в контейнере-родителе.
/// </item>
/// </list>
/// </remarks>
[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly record struct TargetProductInfo : IEquatable<TargetProductInfo>
{
    /// <summary>
    /// Создает новый объект структуры.
    /// </summary>
    /// <param name="product">
    /// Задаваемый контейнер.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <param name="view">
    /// Задаваемый объект представления контейнера.<br/>
    /// Не может иметь значение <see langword="null"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="product"/> имеет значение <see langword="null"/>.</para>
    /// <para><paramref name="view"/> имеет значение <see langword="null"/>.</para>
    /// </exception>
    /// <seealso cref="Product"/>
    /// <seealso cref="View"/>
    public TargetProductInfo(IProduct product, IProductView view)
    {
        // Both checks run before any assignment, so a thrown constructor leaves no half-filled
        // instance.
        Guard.ThrowIf.Argument.IsNull(product);
        Guard.ThrowIf.Argument.IsNull(view);

        this.Product = product;
        this.View = view;

        // Set only by this constructor; default(TargetProductInfo) keeps false with null Product
        // and View, so callers must check IsInitialized before use.
        this.IsInitialized = true;
    }

    /// <summary>
    /// Получает контейнер для трассы.
    /// </summary>
    /// <value>
    /// Контейнер для трассы.
    /// </value>
    public IProduct Product { get; }

    /// <summary>
    /// Получает объект представления контейнера <see cref="Product"/>.
    /// </summary>
    /// <value>
    /// Объект представления контейнера.
    /// </value>
    public IProductView View { get; }

    /// <summary>
    /// Получает признак, указывающий на то, выполнена ли инициализация
    /// всех свойств экземпляра.
    /// </summary>
    /// <value>
    /// Равно <see langword="true"/>, если выполнена инициализация
    /// всех свойств экземпляра, <see langword="false"/> - инициализирован
    /// экземпляр структуры по умолчанию.
    /// </value>
    public bool IsInitialized { get; }
}
