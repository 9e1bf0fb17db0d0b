/*
 * Base for providers of graphic symbol families. It tells the bound-instance base class that the
 * symbol is bound to the product instance stored in its HiddenObjectId. An empty id means the
 * symbol has no bound instance. In that case the base reports the family alone, with no
 * dependencies and no additional parameters.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.SpaceModel;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

#pragma warning disable IDE0011 // Add braces - False positive.

/// <summary>
/// Базовый класс для поставщиков зависимостей перемещаемого объекта для семейства,
/// являющегося графическим условным обозначением <see cref="IGraphicSymbol"/>.
/// </summary>
internal abstract class GraphicSymbolMovedFamilyDependencyProvider<TSpecificFamily>
    : MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>
    where TSpecificFamily : class, IGraphicSymbol
{
    /// <summary>
    /// Создание поставщика.
    /// </summary>
    protected GraphicSymbolMovedFamilyDependencyProvider(IConcurrentProductInstanceTransformationProvider instanceTransformationProvider)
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

        var hiddenObjectId = facade.HiddenObjectId;
        // An empty HiddenObjectId means the symbol is attached to no instance, so false is
        // returned and the out value is left at its default.
        if (hiddenObjectId == ProductInstanceId.Empty)
        {
            productInstanceId = default;

            return false;
        }

        // Any non-empty id is accepted as is; whether it resolves in the repository is not checked
        // here.
        productInstanceId = hiddenObjectId;

        return true;
    }

    #endregion // Защищенные и закрытые методы класса MovedFamilyWithBoundInstanceDependencyProvider<TSpecificFamily>.
}
