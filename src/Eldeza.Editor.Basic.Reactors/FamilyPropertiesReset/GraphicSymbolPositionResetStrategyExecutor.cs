/*
 * Resets the placement of a graphic symbol family. ResetProperties reads the interface type from
 * the family's repository object and picks what to clear: trace symbols lose OffsetPoints and
 * Transformation, element symbols lose Transformation, and any other type fails.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.FamilyPropertiesReset;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class GraphicSymbolPositionResetStrategyExecutor : IFamilyPropertiesResetStrategyExecutor<IGraphicSymbol>
{
    /// <inheritdoc />
    public Type ResetStrategyType => typeof(IGraphicSymbolPositionResetStrategy);

    /// <inheritdoc />
    public void ResetProperties(PredefinedFamily<IGraphicSymbol> graphicSymbol)
    {
        var currentPredefinedFamily = graphicSymbol.AsRepositoryObject();
        var ifaceType = currentPredefinedFamily.PredefinedFamilyDescription.IfaceType;

        // Trace symbols are tested first, so a type assignable to both interfaces takes this
        // branch and also has OffsetPoints cleared.
        if (ifaceType.IsAssignableTo(typeof(ITraceGraphicSymbol)))
        {
            currentPredefinedFamily.AsEditable<ITraceGraphicSymbol>().ClearValue(g => g.OffsetPoints).ClearValue(g => g.Transformation);
        }
        else if (ifaceType.IsAssignableTo(typeof(IElementGraphicSymbol)))
        {
            currentPredefinedFamily.AsEditable<IElementGraphicSymbol>().ClearValue(g => g.Transformation);
        }
        else
        {
            // There is no fallback: an unrecognised type raises an InvalidOperationException that
            // names its full type name.
            Guard.ThrowHelper.ThrowInvalidOperationException($"Unexpected graphic symbol type: {ifaceType.FullName}");
        }
    }
}
