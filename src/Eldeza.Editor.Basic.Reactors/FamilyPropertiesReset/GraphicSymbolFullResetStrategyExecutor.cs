/*
 * Full reset for graphic symbol families. ResetStrategyType ties this executor to
 * IGraphicSymbolFullResetStrategy.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class GraphicSymbolFullResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<IGraphicSymbol>
{
    /// <inheritdoc />
    public Type ResetStrategyType => typeof(IGraphicSymbolFullResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<IGraphicSymbol> graphicSymbol)
    {
        // The exception list is empty, so no field is kept when the property instance values are
        // cleared.
        graphicSymbol.ClearPropertyInstanceValuesExcept(ConstantList<DataValueFieldId>.Empty);
    }
}
