using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Logging;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

/// <summary>
/// Базовый класс для поставщиков зависимостей перемещаемого объекта для семейства,
/// привязанного к ЭИ.
/// </summary>
/// <remarks>
/// <see cref="IAssignableToProductInstance"/>
/// </remarks>
internal abstract class MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>
    : SpecificMovedFamilyDependencyProviderBase<TSpecificFamily>
    where TSpecificFamily : class, IDrawable
{
    private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;

    /// <summary>
    /// Создание поставщика.
    /// </summary>
    protected MovedFamilyWithBoundInstanceDependencyProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
    {
Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider);

        _instanceTransformationProvider = instanceTransformationProvider;
    }

    #region Защищенные и закрытые методы класса MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>.

    /// <summary>
    /// Определяет ЭИ, к которому привязан данный перемещаемый объект.
    /// </summary>
    protected abstract bool TryGetBoundProductInstanceId(TSpecificFamily facade, out ProductInstanceId productInstanceId);

    /// <summary>
    /// Возвращает дополнительные параметры перемещаемого объекта.
    /// </summary>
    protected virtual MovedObjectAdditionalParameters GetMovedObjectAdditionalParameters(
        IRepositoryReadAccess connection,
        TSpecificFamily facade,
        ProductInstanceId boundProductInstanceId)
    {
Guard.ThrowIf.Argument.IsNull(connection);

        // The default owner matrix is the bound instance's transformation as read from the
        // connection at call time.
        return new(_instanceTransformationProvider.GetProductInstanceTransformation(connection, boundProductInstanceId));
    }

    /// <summary>
    /// Анализирует зависимости данного перемещаемого объекта от семейств,
    /// из которых собирается его переносимая группа.
    /// </summary>
    protected override MovedObjectWithDependencies GetMovedFamilyDependencies(
        TSpecificFamily facade,
        ConstantList<ProductInstanceOrFamilyId> movedObjects,
        IRepositoryReadAccess connection)
    {
Guard.ThrowIf.Argument.IsStructNotInitialized(movedObjects.IsValid);
Guard.ThrowIf.Argument.IsNull(connection);
Guard.ThrowIf.Argument.IsNull(facade);

        // Unbound objects carry no dependencies; the result holds only the family id.
        if (TryGetBoundProductInstanceId(facade, out var boundProductInstanceId) is false)
        {
            // TSpecificFamily is constrained only to IDrawable, so the family id needs this cast;
            // a facade not implementing IFamilyFacadeBase throws InvalidCastException.
            return new(new(((IFamilyFacadeBase)facade).FamilyId));
        }

        // Fields that the bound instance's transformation depends on; moved objects reached from
        // them move together with this object.
        var instanceFieldIds =
            _instanceTransformationProvider.GetProductInstanceTransformationDependenciesInstanceFieldIds(connection, boundProductInstanceId);

        var movedDependenOnProperty = GetDependenciesForInstanceFieldIds(instanceFieldIds, movedObjects, connection);

        // Собираем все получившиеся зависимости.
        var dependencies = movedDependenOnProperty;

        // Evaluated last and overridable, so derived providers can replace the owner matrix.
        var movedObjectAdditionalParameters = GetMovedObjectAdditionalParameters(connection, facade, boundProductInstanceId);

        return new(new(((IFamilyFacadeBase)facade).FamilyId), dependencies, movedObjectAdditionalParameters);
    }

    /// <summary>
    /// Возвращает перемещенные обхекты, которвые звяисят от указанных полей истанцирования.
    /// </summary>
    private ConstantList<ProductInstanceOrFamilyId> GetDependenciesForInstanceFieldIds(
        IReadOnlyList<InstanceFieldId> instanceFieldIds,
        ConstantList<ProductInstanceOrFamilyId> movedObjects,
        IRepositoryReadAccess connection)
    {
        var movedDependenOnProperty = ConstantList.CreateBuilder<ProductInstanceOrFamilyId>();
        // For each field, first the moved object owning that field, then every moved object
        // reached through its expression dependencies.
        foreach (var instanceFieldId in instanceFieldIds.ToReadOnly())
        {
            // Среди зависимых объектов нашли объект, который перемещается вместе с текущим объектом.
            var movedFamilyId = movedObjects.SingleOrDefault(o => o.AsUntyped().GetTopInstanceId() == instanceFieldId.FamilyId.AsUntyped().GetTopInstanceId());
            // SingleOrDefault gives the default id when nothing matches, and IsValid rejects it.
            // More than one match throws InvalidOperationException.
            if (movedFamilyId.IsValid)
            {
                movedDependenOnProperty.Add(movedFamilyId);
            }
            // AddRange enumerates the lazy iterator at once, so all repository reads happen within
            // this call.
            movedDependenOnProperty.AddRange(GetDependencies(instanceFieldId, movedObjects, connection));
        }

        return movedDependenOnProperty.MoveToConstant();
    }

    /// <summary>
    /// Возвращает iterator на перемещенные обхекты, которые влияют на геометрию объекта путем вычисления выражения свойства.
    /// </summary>
    private IEnumerable<ProductInstanceOrFamilyId> GetDependencies(
        InstanceFieldId fieldId,
        ConstantList<ProductInstanceOrFamilyId> movedObjects,
        IRepositoryReadAccess connection)
    {
        // Перебираем все зависимости, в поисках перемещаемых объектов.
        var computingPropertyStack = new Stack<InstanceFieldId>();
        // Depth-first walk starting at the given field; the field's own owner is checked again
        // here.
        computingPropertyStack.Push(fieldId);
        while (computingPropertyStack.TryPop(out var expressionFieldId))
        {
            var ownerId = expressionFieldId.FamilyId.AsUntyped().GetTopInstanceId();
            // Here the moved object's top instance id is compared with the owner's top
            // instance id.
            var movedFamilyId = movedObjects.SingleOrDefault(o => o.AsUntyped().GetTopInstanceId() == ownerId);
            if (movedFamilyId.IsValid)
            {
                yield return movedFamilyId;
            }

            // И добавляем к зависимостям другие поля.
            if (connection.TryGetFamily(expressionFieldId.FamilyId, out var family))
            {
                // Evaluated to obtain the fields the current value was computed from. A family
                // missing on the connection adds no further fields.
                var actualPropertyInstanceValue = family.GetProperty(expressionFieldId.DataFieldId).Evaluate();
                // Without dependency information the walk stops at this field.
                if (actualPropertyInstanceValue.EvaluationDependencies is not null)
                {
                    foreach (var dependency in actualPropertyInstanceValue.EvaluationDependencies.ActualDependencies
                        .GetDirectDependenciesOrEmpty(allowConvertedFromIndirect: false))
                    {
                        // Direct dependencies only; deeper ones are reached when these are popped.
                        computingPropertyStack.Push(dependency);
                    }
                }
            }
        }
    }

    #endregion // Защищенные и закрытые методы класса MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>.
}
