/*
 * Computes pressure loss results for every ventilation system in a set of connection trees. Each
 * root that is system-enter equipment goes to the tree calculator, and the results summarizer
 * condenses the per-pass losses it returns. All summaries are merged into one dictionary keyed by
 * product instance id.
 */
using Eldeza.ConnectionTree;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Eldeza.ModelsRepository.VentilationData;

namespace Eldeza.Ventilation.Reactors;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class VentilationSystemPressureLossCalculator : IVentilationSystemPressureLossCalculator
{
    private readonly ITreeNodesPressureLossCalculator _treeNodesPressureLossCalculator;
    private readonly ICalculatedPressureLossResultsSummarizer _resultsSummarizer;

    public VentilationSystemPressureLossCalculator(
        ITreeNodesPressureLossCalculator treeNodesPressureLossCalculator,
        ICalculatedPressureLossResultsSummarizer resultsSummarizer)
    {
        Guard.ThrowIf.Argument.IsNull(treeNodesPressureLossCalculator);
        Guard.ThrowIf.Argument.IsNull(resultsSummarizer);

        _treeNodesPressureLossCalculator = treeNodesPressureLossCalculator;
        _resultsSummarizer = resultsSummarizer;
    }

    public ConstantDictionary<ProductInstanceId, PressureLossCalculationResult>
        CalculatePressureLoss(ReadOnlyList<IConnectionTreeItem> roots,
                              ReadOnlyDictionary<ProductInstanceId, ElementParametersForPressureLossCalculation> parameters)
    {
        // Both arguments are structs; default, uninitialized values are rejected before any work.
        Guard.ThrowIf.Argument.IsStructNotInitialized(roots.IsValid);
        Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);

        var builder = ConstantDictionary.CreateBuilder<ProductInstanceId, PressureLossCalculationResult>();

        foreach (var root in roots)
        {
            // Other roots are skipped silently, unlike in the tree calculator, which throws for
            // them.
            if (root.FamilyFacade is not ISystemEnterVentilationEquipment)
            {
                continue;
            }

            var calculated = _treeNodesPressureLossCalculator.Calculate(root, parameters);
            builder.AddRangeReadOnly(_resultsSummarizer.Summarize(calculated));
        }

        // With no roots, or none that are system-enter equipment, the result is empty.
        return builder.MoveToConstant();
    }
}
