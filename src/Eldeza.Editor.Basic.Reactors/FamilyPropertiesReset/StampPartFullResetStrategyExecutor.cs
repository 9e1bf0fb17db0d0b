/*
 * Full reset for stamp parts that keeps the manual sheet and page number overrides. The field ids
 * of SheetNumberOverride and PageNumberOverride are resolved once, in the constructor, from the
 * field id provider. ResetProperties then passes them as the exception list when it clears the
 * stamp part's property instance values.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class StampPartFullResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<IStamp>
{
    private readonly ConstantList<DataValueFieldId> _manualNumberPropertyIds;

    /// <inheritdoc />
    public StampPartFullResetStrategyExecutor(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));

        // The ids are resolved once per instance from property expressions. This gives a two-entry
        // list that every reset reuses instead of looking the ids up on each call.
        _manualNumberPropertyIds = ConstantList.Create(
            fieldIdProvider.FromPredefinedFacade<IStamp, string>(stamp => stamp.SheetNumberOverride),
            fieldIdProvider.FromPredefinedFacade<IStamp, string>(stamp => stamp.PageNumberOverride));
    }

    /// <inheritdoc />
    public Type ResetStrategyType => typeof(IStampPartFullResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<IStamp> stampPart)
    {
        // remove all values except manual override numbers, because these properties aren't visible in UI.
        stampPart.ClearPropertyInstanceValuesExcept(_manualNumberPropertyIds);
    }
}
