/*
 * Base for providers of leader families. It tells the bound-instance base class that the leader is
 * bound to the instance stored in IdOfBoundProductInstance. When that id is empty, the base moves
 * the leader's family alone, without collecting dependencies or additional parameters.
 */
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

#pragma warning disable IDE0011 // Add braces - False positive.

/// <summary>
/// Базовый класс для поставщиков зависимостей перемещаемого объекта для семейства,
/// являющегося выноской <see cref="ILeaderBase"/>.
/// </summary>
internal abstract class LeaderMovedFamilyDependencyProvider<TSpecificFamily>
    : MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>
    where TSpecificFamily : class, ILeaderBase
{
    /// <summary>
    /// Создание поставщика.
    /// </summary>
    protected LeaderMovedFamilyDependencyProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
        : base(instanceTransformationProvider)
    {
Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider);
    }

    #region Защищенные и закрытые методы класса MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>.

    /// <summary>
    /// Определяет ЭИ, к которому привязан данный перемещаемый объект.
    /// </summary>
    protected override bool TryGetBoundProductInstanceId(TSpecificFamily facade, out ProductInstanceId productInstanceId)
    {
// The facade is required; a null throws instead of being treated as unbound.
Guard.ThrowIf.Argument.IsNull(facade);

        var outlinedObjectProductInstanceId = facade.IdOfBoundProductInstance;
        // An empty id means the leader points at no instance. The result is false with a default
        // out value, so no dependencies are collected.
        if (outlinedObjectProductInstanceId == ProductInstanceId.Empty)
        {
            productInstanceId = default;

            return false;
        }

        // The id is passed on without checking that the instance exists.
        productInstanceId = outlinedObjectProductInstanceId;

        return true;
    }



    #endregion // Защищенные и закрытые методы класса MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>.
}
