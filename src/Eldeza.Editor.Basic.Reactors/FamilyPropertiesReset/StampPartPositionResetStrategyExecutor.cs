/*
 * Position-only reset for stamp parts, matched to IStampPartPositionResetStrategy. ResetProperties
 * takes the stamp's editable facade and clears only its Transformation value.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class StampPartPositionResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<IStamp>
{
    /// <inheritdoc />
    public Type ResetStrategyType => typeof(IStampPartPositionResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<IStamp> stampPart) => stampPart.EditableFacade().ClearValue(stamp => stamp.Transformation);
}
