using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ModelsRepository.Views;

/// <summary>
/// Регламентирует представление товара
/// </summary>
public interface IProductView : IReadWriteRepositoryObject
{
    /// <summary>
    /// Семейства представления
    /// Первичный ключ - тип фасада
    /// </summary>
    IEnumerable<ViewFamily> Families { get; }

    /// <summary>
    /// Идентификатор представления из данных
    /// </summary>
    ViewId Id { get; }

    /// <summary>
    /// Добавляет семейство данных
    /// </summary>
    /// <param name="familyDescription">Описание семейства</param>
    /// <returns>Семейство данных для редактирования</returns>
    /// <remarks>
    /// <exception cref="ArgumentNullException">
    /// Будет сгенерировано, если <paramref name="familyDescription"/> равен null
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, если фасад описания семейства попадает под одну из категории:
    /// <list type="bullet">
    /// <item>Имеет в свойстве <see cref="CustomFamilyFacadeAttribute.Category"/> значение, далёкое от Views</item>
    /// <item>Фасад <see cref="ICustomFamilyFacade" /> не имеет атрибута <see cref="CustomFamilyFacadeAttribute"/></item>
    /// <item>Фасад <see cref="IPredefinedFamilyFacade" /> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/></item>
    /// </list>
    /// </exception>
    /// </remarks>
    ViewFamily AddFamilyOrThrow(IFamilyDescription familyDescription);

    /// <summary>
    /// Добавляет предопределённое одиночное семейство
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада семейства данных</typeparam>
    /// <returns>Добавленное семейство данных для редактирования</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, если <typeparamref name="TFacade"/>
    /// имеет атрибут <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    /// <exception cref="DuplicateSingleFamilyException">
    /// Будет сгенерирывано, если семейство <paramref name="familyDescription"/>
    /// уже имеется в данных изделия и является одиночным
    /// </exception>
    /// <exception cref="MultipleFamilyException">
    /// Будет сгенерировано, если семейство <paramref name="familyDescription"/>
    /// является множественным
    /// </exception>
    ViewPredefinedFamily<TFacade> AddPredefinedFamilyOrThrow<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Добавляет семейство данных
    /// </summary>
    /// <param name="familyDescription">Описание семейства</param>
    /// <param name="family">Добавленное семейство данных для редактирования</param>
    /// <returns>Значение True, если семейство добавлено</returns>
    /// <exception cref="ArgumentNullException">
    /// Будет сгенерировано, если <paramref name="familyDescription"/> равен null
    /// </exception>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, если фасад описания семейства попадает под одну из категории:
    /// <list type="bullet">
    /// <item>Имеет в свойстве <see cref="CustomFamilyFacadeAttribute.Category"/> значение, далёкое от Views</item>
    /// <item>Фасад <see cref="ICustomFamilyFacade" /> не имеет атрибута <see cref="CustomFamilyFacadeAttribute"/></item>
    /// <item>Фасад <see cref="IPredefinedFamilyFacade" /> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/></item>
    /// </list>
    /// </exception>
    bool TryAddFamily(IFamilyDescription familyDescription, out ViewFamily family);

    /// <summary>
    /// Пытается добавить предопределённое одиночное семейство
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада семейства данных</typeparam>
    /// <param name="family">Добавленное семейство или null</param>
    /// <returns>Значение true, если семейство данных добавлено, иначе false</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, если <typeparamref name="TFacade"/>
    /// имеет атрибут <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    bool TryAddPredefinedFamily<TFacade>(out ViewPredefinedFamily<TFacade> family)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Добавляет множественное семейства
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада предопределённого семейства</typeparam>
    /// <returns>Добавленное семейство данных для редактирования</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если
    /// <typeparamref name="TFacade"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    /// <exception cref="SingleFamilyException{TFacade}">
    /// Будет сгенерировано, если <typeparamref name="TFacade"/> имеет свойство <see cref="PredefinedFamilyFacadeAttribute.IsSingle"/>
    /// установленным в значение true
    /// </exception>
    ViewPredefinedFamily<TFacade> AddPredefinedFamily<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

    /// <summary>
    /// Добавляет клонированное предопределённое семейство
    /// </summary>
    /// <param name="instance">Экземпляр семейства из которого выполняется клонирование</param>
    /// <returns>Значение true, если семейство добавлено, иначе false</returns>
    bool TryAddClonedFamily(IFamily instance);

    /// <summary>
    /// Удаляет семейство из структуры состава
    /// </summary>
    /// <param name="family">Семейство которое необходимо удалить</param>
    /// <returns>Значение true, если семейство успешно удалено</returns>
    bool RemoveFamily(ViewFamily family);

    /// <summary>
    /// Удаляет семейство из структуры состава
    /// </summary>
    /// <param name="familyId">Идентификатор семейства которое необходимо удалить</param>
    /// <returns>Значение true, если семейство успешно удалено</returns>
    bool RemoveFamily(FamilyId familyId);

    /// <summary>
    /// Выполняет преобразование представления в представление только для чтения
    /// </summary>
    /// <returns>Представление товара</returns>
    IReadOnlyProductView AsReadOnly();

    /// <summary>
    /// Выполняет получение семейств данных по типу объекта фасада
    /// </summary>
    /// <param name="familyDescription">Описывает тип фасада для которого необходимо выполнить получения семейств данных</param>
    /// <returns>Последовательность семейств данных</returns>
    IEnumerable<ViewFamily> GetFamilies(IFamilyDescription familyDescription);

    /// <summary>
    /// Выполняет получение предопределённых множественных семейств данных по их фасаду
    /// </summary>
    /// <typeparam name="T">Тип фасада предопределённого семейства</typeparam>
    /// <returns>Последовательность семейств данных для редактирования</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если
    /// <typeparamref name="T"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    /// <exception cref="SingleFamilyException{TFacade}">
    /// Будет сгенерировано, если <typeparamref name="T"/> имеет свойство <see cref="PredefinedFamilyFacadeAttribute.IsSingle"/>
    /// установленным в значение true
    /// </exception>
    IEnumerable<ViewPredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Выполняет получение необходимого одиночного семейства
    /// </summary>
    /// <typeparam name="T">Тип фасада запрашиваемого семейства</typeparam>
    /// <param name="family">Получаемое семейство</param>
    /// <returns>Значение true, если семейство найдено, иначе false</returns>
    bool TryGetPredefinedFamily<T>(out ViewPredefinedFamily<T> family)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Выполняет получение предопределённого одиночного семейства по фасаду
    /// </summary>
    /// <typeparam name="T">Тип фасада предопределённого семейства</typeparam>
    /// <returns>Семейство данных</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если
    /// <typeparamref name="T"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    /// <exception cref="MultipleFamilyException{TFacade}">
    /// Будет сгенерировано, если тип фасада не является одиночным
    /// </exception>
    ViewPredefinedFamily<T> GetPredefinedFamilyOrThrow<T>()
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Определяет содержит ли изделие множество семейств данных с указанным фасадом
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада предопределённого семейства</typeparam>
    /// <returns>Значение true, если множество семейств данных с таким фасадом хранится в состоянии</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если
    /// <typeparamref name="TFacade"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    bool ContainsPredefinedFamilies<TFacade>()
        where TFacade : class, IPredefinedFamilyFacade;
        
    /// <summary>
    /// Определяет содержит ли изделие семейства данных по фасаду семейства
    /// </summary>
    /// <param name="familyDescription">Описание семейства данных из фасада</param>
    /// <returns>Значение true, если хранится множество семейств с таким типом данных</returns>
    bool ContainsFamilies(IFamilyDescription familyDescription);

    /// <summary>
    /// Определяет содержит ли изделие семейство данных по идентификатору данных
    /// этого семейства (состояния семейства)
    /// </summary>
    /// <param name="repositoryObjectId">Идентификатор данных семейства (состояния семейства)</param>
    /// <returns>Значение true, если данное семейство/состояние хранится в составе</returns>
    bool ContainsFamily(RepositoryObjectId repositoryObjectId);

    /// <summary>
    /// Определяет содержит ли изделие множество семейств данных по идентификатору фасада
    /// </summary>
    /// <param name="facadeId">Идентификатор фасада семейства</param>
    /// <returns>Значение true, если хранится множество семейств с таким фасадом</returns>
    bool ContainsFamilies(FamilyFacadeId facadeId);

    /// <summary>
    /// Выполняет получения семейства данных по его фасаду
    /// </summary>
    /// <typeparam name="T">Тип фасада предопредлённого семейства данных</typeparam>
    /// <param name="facade">Объект фасада</param>
    /// <returns>Семейство данных</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если предопределённый фасад
    /// <typeparamref name="T"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Выполняет получения семейств данных по предопределённому фасаду
    /// </summary>
    /// <typeparam name="T">Тип фасада предопредлённого семейства данных</typeparam>
    /// <returns>Последовательность семейств данных</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если предопределённый фасад
    /// <typeparamref name="T"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    IEnumerable<T> GetPredefinedFacades<T>()
        where T : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Выполняет получения пользовательского фасада по его типу
    /// </summary>
    /// <typeparam name="T">Тип пользовательского фасада</typeparam>
    /// <param name="facade">Объект фасада</param>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если фасад семейства
    /// <typeparamref name="T"/> не принадлежит к категории Predefined
    /// категории фасадов
    /// </exception>
    bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade)
        where T : class, ICustomFamilyFacade;

    /// <summary>
    /// Выполняет преобразование представления в атрибут состава
    /// </summary>
    /// <returns>Атрибут состава</returns>
    IFamilyComposition AsFamilyComposition();
}
