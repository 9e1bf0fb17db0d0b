/*
 * Base class for profile-pass setters that turn one predefined-family property into project data.
 * A subclass passes a selector such as facade => facade.LevelId, and the constructor resolves it
 * once into PropertyFieldId. Each subclass implements SetProperty to act on an evaluated property
 * instance.
 */
using System.Linq.Expressions;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents the base <see cref="ISpecificModelPropertySetter" /> implementation.
/// </summary>
/// <typeparam name="TFacade">The target family facade type.</typeparam>
/// <typeparam name="TValue">The family property's value type.</typeparam>
internal abstract class SpecificModelPropertySetterBase<TFacade, TValue> : ISpecificModelPropertySetter
    where TFacade : class, IPredefinedFamilyFacade
{
    /// <inheritdoc />
    protected SpecificModelPropertySetterBase(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider,
        Expression<Func<TFacade, TValue>> propertySelector)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
        Guard.ThrowIf.Argument.IsNull(propertySelector);
        // The selector is an expression tree, not a delegate, so the provider can inspect which
        // facade member it names. This base never compiles or calls it. The field id is computed
        // once for each setter instance.
        PropertyFieldId = fieldIdProvider.FromPredefinedFacade(propertySelector);
    }

    /// <inheritdoc />
    public abstract void SetProperty(IRepositoryReadAccess readAccess,
        IfcProjectDataTransferObjectBuilder exportResultBuilder, IReadOnlyProductInstanceComposition composition,
        IReadOnlyPropertyInstance property);

    /// <inheritdoc />
    public DataValueFieldId PropertyFieldId { get; }
}
