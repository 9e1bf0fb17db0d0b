using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// A base class for common instance family data builders which depend on their type.
/// </summary>
/// <typeparam name="TFamily">The type of the family.</typeparam>
internal abstract class CommonInstanceFamilyDataBuilderBase<TFamily> : ICommonInstanceFamilyDataBuilder
    where TFamily : class, IPredefinedFamilyFacade
{
    /// <inheritdoc/>
    public Type FacadeType => typeof(TFamily);

    /// <inheritdoc/>
    public void Handle(InstanceFamilyBuildingContext context, IReadOnlyPredefinedFamily family)
    {
        ThrowIf.Argument.IsNull(context);
        ThrowIf.Argument.IsNull(family);

        // The family is viewed through the facade type this builder declares in FacadeType, so
        // SetData always receives that facade.
        SetData(context, family.As<TFamily>());
    }

    /// <summary>
    /// Sets the data of the instance family.
    /// </summary>
    /// <param name="context">The context of the editing.</param>
    /// <param name="facade">The facade of the family.</param>
    protected abstract void SetData(InstanceFamilyBuildingContext context, TFamily facade);
}
