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
public interface IReadOnlyProductView : IReadOnlyRepositoryObject
{
    /// <summary>
    /// Идентификатор представления из данных
    /// </summary>
    ViewId Id { get; }

    /// <summary>
    /// Hides the base member so that the read-only view exposes read-only view families instead of
    /// the base family type.
    /// </summary>
    new IEnumerable<ReadOnlyViewFamily> Families { get; }

    /// <summary>
    /// Redeclared with "new" to return read-only view families; several may match, and the result
    /// is empty when none do.
    /// </summary>
    new IEnumerable<ReadOnlyViewFamily> GetFamilies(FamilyFacadeId facadeId);

    /// <summary>
    /// Returns null when the view holds no family with this facade; with a multiple facade only the
    /// first match is returned.
    /// </summary>
    new ReadOnlyViewFamily? FirstOrDefaultFamily(FamilyFacadeId facadeId);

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
    IEnumerable<ReadOnlyViewPredefinedFamily<T>> GetPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade, IMultipleFamilyFacade;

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
    /// Определяет содержит ли изделие множество семейств данных с указанным фасадом
    /// </summary>
    /// <typeparam name="T">Тип фасада пользовательского семейства данных</typeparam>
    /// <returns>Значение true, если множество семейств с таким фасадом хранится в состоянии</returns>
    bool ContainsCustomFamilies<T>() where T : class, ICustomFamilyFacade;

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
    /// Выполняет получение предопределённого одиночного семейства по фасаду
    /// </summary>
    /// <typeparam name="TFacade">Тип фасада предопределённого семейства</typeparam>
    /// <returns>Семейство данных</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если
    /// <typeparamref name="TFacade"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    /// <exception cref="MultipleFamilyException{TFacade}">
    /// Будет сгенерировано, если тип фасада не является одиночным
    /// </exception>
    bool TryGetPredefinedFamily<TFacade>(
        out ReadOnlyViewPredefinedFamily<TFacade> family) 
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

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
    bool TryGetPredefinedFacade<TFacade>(
        [MaybeNullWhen(false)] out TFacade facade) 
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Выполняет получения семейств данных по предопределённому фасаду
    /// </summary>
    /// <typeparam name="T">Тип фасада предопредлённого семейства данных</typeparam>
    /// <returns>Последовательность семейств данных</returns>
    /// <exception cref="ArgumentException">
    /// Будет сгенерировано, в случае, если предопределённый фасад
    /// <typeparamref name="T"/> не имеет атрибута <see cref="PredefinedFamilyFacadeAttribute"/>
    /// </exception>
    IEnumerable<TFacade> GetPredefinedFacades<TFacade>() 
        where TFacade : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Redeclared with "new" over the inherited member; the single facade constraint means at most
    /// one facade can match, and the name says it throws when none is found.
    /// </summary>
    new TFacade GetPredefinedFacadeOrThrow<TFacade>() 
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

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
    bool TryGetCustomFacade<TFacade>(
        [MaybeNullWhen(false)] out TFacade facade)
        where TFacade : class, ICustomFamilyFacade;

    /// <summary>
    /// Выполняет преобразование представления в атрибут состава
    /// </summary>
    /// <returns>Атрибут состава (только для чтения)</returns>
    IReadOnlyFamilyComposition AsFamilyComposition();
}
