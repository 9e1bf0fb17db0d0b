/*
 * Full reset for leader families, matched to ILeaderFullResetStrategy. It clears the property
 * instance values with an empty exception list, so no field is kept, and unlike the other leader
 * executors it needs no facade.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class LeaderFullResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<ILeaderBase>
{
    /// <inheritdoc />
    public Type ResetStrategyType => typeof(ILeaderFullResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<ILeaderBase> family)
    {
        family.ClearPropertyInstanceValuesExcept(ConstantList<DataValueFieldId>.Empty);
    }
}
