using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Интерфейс состава доступный только для чтения
/// </summary>
public interface IReadOnlyProductInstance : IReadOnlyProductInstanceComposition
{
    /// <summary>
    /// Идентификатор товара / состава из данных
    /// <see cref="IReadOnlyProductInstanceComposition.NestedInstances"/>
    /// имеет идентификатор товара с учётом состава в котором он находится
    /// </summary>
    ProductInstanceId Id { get; }

    /// <summary>
    /// Семейства данного состава
    /// </summary>
    IEnumerable<ReadOnlyProductInstanceFamily> Families { get; }

    /// <summary>
    /// Товар к которому относится состав
    /// </summary>
    IReadOnlyProduct Product { get; }

    /// <summary>
    /// Присоединяет в конец каждого идентификатора
    /// для текущего поставщика серии, строено или продукта
    /// контекст состава и заменяет данные в каждом состоянии
    /// для индивидуальной идентификации экземпляров товаров/составов
    /// </summary>
    /// <param name="nestedInstances">
    /// Список идентификаторов поставщика серии, строено или продукта
    /// для которого необходимо присоединить контекст состава
    /// </param>
    /// <returns>
    /// Последовательность идентификаторов экземпляров
    /// с присоединённым контекстом
    /// </returns>
    IEnumerable<ProductInstanceId> AppendContextToAllIds(IReadOnlyList<ProductInstanceId> nestedInstances);
        
    /// <summary>
    /// Hides the base member with the same name so that callers of the read-only instance get
    /// families typed to the instance rather than the base repository object type.
    /// </summary>
    new IEnumerable<ReadOnlyProductInstancePredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade;
    /// <summary>
    /// Restricted to single facades, so at most one family can match; the name says it throws when
    /// that family is absent instead of returning null.
    /// </summary>
    ReadOnlyProductInstancePredefinedFamily<T> GetPredefinedFamilyOrThrow<T>() 
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Пытается получить в состоянии предопределённое семейство данных для
    /// обращения к транзитивным неприсоединённым семействам
    /// </summary>
    /// <typeparam name="TFacade"></typeparam>
    /// <returns></returns>
    ReadOnlyProductInstancePredefinedFamily<TFacade> GetTransientFamilyEvenIfNotAttached<TFacade>() 
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Redeclared with "new" to narrow the result to the instance family type; returns null when no
    /// family with this facade is present.
    /// </summary>
    new ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);
    /// <summary>
    /// Also hides the base member to return instance families; several may match when the facade is
    /// a multiple one.
    /// </summary>
    new IEnumerable<ReadOnlyProductInstanceFamily> GetFamilies(FamilyFacadeId facadeId);
    /// <summary>
    /// Looks the family up by the facade's runtime type rather than by its identifier, and returns
    /// null when none matches.
    /// </summary>
    ReadOnlyProductInstanceFamily? FirstOrDefaultFamily(Type type);

    /// <summary>
    /// Определяет является ли текущий объект прототипом
    /// для экземпляра переданного в качестве аргумента
    /// </summary>
    /// <param name="productInstanceId">
    /// Идентификатор экземпляра которому проверяется прототип
    /// </param>
    /// <returns>Значение true, если текущий объект является прототипом</returns>
    bool IsPrototypeFor(ProductInstanceId productInstanceId);
}
