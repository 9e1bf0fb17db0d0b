using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.ModelsRepository.Products;

/// <summary>
/// Регламентирует состав доступный только для чтения
/// </summary>
public interface IReadOnlyProductInstanceComposition : IReadOnlyRepositoryObject
{
    /// <summary>
    /// Коллекция вложенных экземпляров товаров в данном экземпляре товара
    /// </summary>
    IEnumerable<IReadOnlyProductInstance> NestedInstances { get; }

    /// <summary>
    /// Определяет содержит ли данный состав/изделие указанный экземпляр
    /// товара в любом месте структуры
    /// </summary>
    /// <param name="productInstance">Экземпляр состава/изделия</param>
    bool ContainsProductInstance(IReadOnlyProductInstance productInstance);

    /// <summary>
    /// Выполняет фильтрацию структуры данного состава/изделия на основе
    /// переданных в качестве аргумента параметров фильтра
    /// </summary>
    /// <param name="filter">Фильтр компонентов</param>
    /// <returns>
    /// Плоскую последовательность экземпляров товаров,
    /// удовлетворяющих условиям переданного в качестве аргумента фильтра
    /// </returns>
    IEnumerable<IReadOnlyProductInstance> SelectProductInstances(IProductInstancesFilter filter);

    /// <summary>
    /// Выполняет преобразования состава в семейственный атрибут
    /// </summary>
    /// <returns>Семейственный атрибут</returns>
    IReadOnlyFamilyComposition AsFamilyComposition();

    /// <summary>
    /// Определяет содержит ли состав множество семейств данных с указанным фасадом
    /// </summary>
    /// <typeparam name="T">Тип фасада предопределённого семейства</typeparam>
    /// <returns>Значение true, если множество семейств данных с таким фасадом хранится в состоянии</returns>
    bool ContainsPredefinedFamilies<T>()
        where T : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Определяет содержит ли состав множество семейств данных с указанным фасадом
    /// </summary>
    /// <typeparam name="T">Тип фасада пользовательского семейства данных</typeparam>
    /// <returns>Значение true, если множество семейств с таким фасадом хранится в состоянии</returns>
    bool ContainsCustomFamilies<T>()
        where T : class, ICustomFamilyFacade;

    /// <summary>
    /// Определяет содержит ли состав семейства данных по фасаду семейства
    /// </summary>
    /// <param name="familyDescription">Описание семейства данных из фасада</param>
    /// <returns>Значение true, если хранится множество семейств с таким типом данных</returns>
    bool ContainsFamilies(IFamilyDescription familyDescription);

    /// <summary>
    /// Определяет содержит ли состав семейство данных по идентификатору данных
    /// этого семейства (состояния семейства)
    /// </summary>
    /// <param name="repositoryObjectId">Идентификатор данных семейства (состояния семейства)</param>
    /// <returns>Значение true, если данное семейство/состояние хранится в составе</returns>
    bool ContainsFamily(RepositoryObjectId repositoryObjectId);

    /// <summary>
    /// Определяет содержит ли состав множество семейств данных по идентификатору фасада
    /// </summary>
    /// <param name="facadeId">Идентификатор фасада семейства</param>
    /// <returns>Значение true, если хранится множество семейств с таким фасадом</returns>
    bool ContainsFamilies(FamilyFacadeId facadeId);

    /// <summary>
    /// Выполняет получения фасада предопределённого одиночного семейства
    /// </summary>
    /// <typeparam name="T">Тип фасада предопредлённого семейства данных</typeparam>
    /// <param name="facade">Объект фасада</param>
    /// <returns>Значение true, если фасад найден, иначе false</returns>
    bool TryGetPredefinedFacade<T>([MaybeNullWhen(false)] out T facade)
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Выполняет получения фасадов по предопределённому типу фасада
    /// </summary>
    /// <typeparam name="T">Тип фасада предопредлённого семейства данных</typeparam>
    /// <returns>Последовательность фасадов</returns>
    IEnumerable<T> GetPredefinedFacades<T>()
        where T : class, IPredefinedFamilyFacade;

    /// <summary>
    /// Redeclared with "new" over the inherited member; the single facade constraint means at most
    /// one facade can match, and the name says it throws when none is found.
    /// </summary>
    new T GetPredefinedFacadeOrThrow<T>()
        where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade;

    /// <summary>
    /// Выполняет получения пользовательского фасада по его типу
    /// </summary>
    /// <typeparam name="T">Тип пользовательского фасада</typeparam>
    /// <param name="facade">Объект фасада</param>
    bool TryGetCustomFacade<T>([MaybeNullWhen(false)] out T facade)
        where T : class, ICustomFamilyFacade;
}

/// <summary>
/// Tells a post-order walk what to do at the current node; the walker reads the value to decide
/// whether to build data for the node and whether to descend into its nested instances.
/// </summary>
public enum PostOrderTraverseControlFlowStatement
{
    /// <summary>
    /// Необходимо добавить информацию для текущего экземпляра
    /// При последующем ветвлении обход будет осуществляться по вложенным компонентам
    /// </summary>
    VisitNestedNodes,

    /// <summary>
    /// Информация для текущего экземпляра уже имеется
    /// Далее необходимо осуществить переход к следующему вложенному экземпляру
    /// или к родительскому экземпляру при отсутствии вложенных экземпляров
    /// </summary>
    AlreadyExistedDataForCurrentNode,

    /// <summary>
    /// Как и в <see cref="AlreadyExistedDataForCurrentNode"/>, только пропускает текущий
    /// экземпляр без добавления данных
    /// </summary>
    SkipCurrentWithNestedNodes
}

/// <summary>
/// Метод определяющий добавлялась ли информация для текущего экземпляра.
/// Используется для целей ветвления
/// </summary>
/// <param name="productInstanceComposition">Текущий экземпляр</param>
public delegate PostOrderTraverseFlowControllerResult<T> PostOrderTraverseFlowController<T>(
    IReadOnlyProductInstanceComposition productInstanceComposition, 
    PostOrderTraverseFlowControllerResultBuilder<T> flowControllerResultBuilder);

/// <summary>
/// Variant of the post-order controller that also carries additional data, which the builder result
/// can attach to the current node and its subtree.
/// </summary>
public delegate PostOrderTraverseFlowControllerResult<TAdditionalData, TData> PostOrderTraverseFlowController<TAdditionalData, TData>(
    IReadOnlyProductInstanceComposition productInstanceComposition, 
    PostOrderTraverseFlowControllerResultBuilder<TAdditionalData, TData> flowControllerResultBuilder);

/// <summary>
/// Same choices as the plain post-order statement, except that the first value also sets additional
/// data for the current node and everything beneath it.
/// </summary>
public enum PostOrderTraverseWithAdditionalDataControlFlowStatement
{
    /// <summary>
    /// Необходимо добавить информацию для текущего экземпляра
    /// При последующем ветвлении обход будет осуществляться по вложенным компонентам.
    /// Для текущего экземпляра, с подчинённой ему структурой, будет установлен набор
    /// дополнительных данных, указанный в качестве аргумента
    /// </summary>
    SetAdditionalDataToCurrentAndVisitNestedNodes,

    /// <summary>
    /// Информация для текущего экземпляра уже имеется
    /// Далее необходимо осуществить переход к следующему вложенному экземпляру
    /// или к родительскому экземпляру при отсутствии вложенных экземпляров
    /// </summary>
    AlreadyExistedDataForCurrentNode,

    /// <summary>
    /// Как и в <see cref="AlreadyExistedDataForCurrentNode"/>, только пропускает текущий
    /// экземпляр без добавления данных
    /// </summary>
    SkipCurrentWithNestedNodes
}

/// <summary>
/// Controls a pre-order walk; stopping here hands over to the post-order phase that builds the
/// reverse tree, so descendants of the stopping node receive neither data nor additional data of
/// their own.
/// </summary>
public enum PreOrderTraverseControlFlowStatement
{
    /// <summary>
    /// Необходимо добавить информацию для текущего экземпляра
    /// При последующем ветвлении обход будет осуществляться по вложенным компонентам.
    /// </summary>
    VisitNestedNodes,

    /// <summary>
    /// При возникновении данного варианта обход будет прерван и далее
    /// будет выполняется часть алгоритма построения обратного дерева
    /// При этом для всех потомков текущего узла значение данных
    /// обозначенных дополнительно в качестве дополнительных эквивалентно
    /// предварительно установленному значению. Потомки текущего узла
    /// не будут иметь ни своих данных ни их дополнительных данных.
    /// Для родительских же узлов по типу построения PostOrder будет
    /// установлено дополнительное значение
    /// </summary>
    BreakTraverse,

    /// <summary>
    /// Как и в <see cref="BreakTraverse"/>, только пропускает текущий
    /// экземпляр без добавления данных
    /// </summary>
    SkipCurrentWithNestedNodes
}

/// <summary>
/// Simplest pre-order controller: it returns only the statement, with no additional data.
/// </summary>
public delegate PreOrderTraverseControlFlowStatement PreOrderTraverseFlowController(
    IReadOnlyProductInstanceComposition productInstanceComposition);

/// <summary>
/// Receives the additional data inherited from the parent, so each node can decide from its
/// ancestors' values whether to override them, stop or skip.
/// </summary>
public delegate PreOrderTraverseFlowControllerResult<TAdditionalData> PreOrderTraverseFlowController<TAdditionalData>(
    IReadOnlyProductInstanceComposition productInstanceComposition, 
    TAdditionalData additionalData,
    PreOrderTraverseFlowControllerResultBuilder<TAdditionalData> flowControllerResultBuilder);

/// <summary>
/// Pre-order choices when additional data flows downward; the first value replaces the inherited
/// data for the current subtree before the walk descends.
/// </summary>
public enum PreOrderTraverseWithAdditionalDataControlFlowStatement
{
    /// <summary>
    /// Необходимо добавить информацию для текущего экземпляра
    /// При последующем ветвлении обход будет осуществляться по вложенным компонентам.
    /// Для текущего экземпляра, с подчинённой ему структурой, будет установлен набор
    /// дополнительных данных, указанный в качестве аргумента
    /// </summary>
    SetAdditionalDataToCurrentAndVisitNestedNodes,

    /// <summary>
    /// Далее необходимо осуществить переход к следующему вложенному экземпляру
    /// или к родительскому экземпляру при отсутствии вложенных экземпляров
    /// </summary>
    BreakTraverse,

    /// <summary>
    /// Как и в <see cref="BreakTraverse"/>, только пропускает текущий
    /// экземпляр без добавления данных
    /// </summary>
    SkipCurrentWithNestedNodes
}

/// <summary>
/// Метод определяющий данные для экземпляра товара
/// из плоской последовательности данных вложенных экземпляров
/// </summary>
/// <param name="productInstance">Текущий экземпляр товара</param>
/// <param name="nestedInstancesData">Плоская последовательность данных вложенных экземпляров</param>
public delegate T ProductInstanceDataBuilder<T>(IReadOnlyProductInstance productInstance, IReadOnlyList<T> nestedInstancesData);

/// <summary>
/// Метод определяющий данные для экземпляра товара
/// из плоской последовательности данных вложенных экземпляров
/// </summary>
/// <param name="productInstance">Текущий экземпляр товара</param>
/// <param name="nestedInstancesData">Плоская последовательность данных вложенных экземпляров</param>
/// <param name="additionalData">Дополнительные данные для текущего экземпляра товара</param>
public delegate TData ProductInstanceDataBuilder<in TAdditionalData, TData>(
    IReadOnlyProductInstance productInstance, 
    IReadOnlyList<TData> nestedInstancesData,
    TAdditionalData additionalData);
