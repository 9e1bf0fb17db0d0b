using Eldeza.ConnectionTree;
using Eldeza.HVAC.Calculations;
using Eldeza.ModelsRepository.PredefinedFamilies;
using System.Linq;

namespace Eldeza.Ventilation.Reactors;

internal sealed partial class TreeNodesPressureLossCalculator
{
    /// <summary>
    /// The calculator declared for the element's family facade type, else the first whose facade type the element's facade implements.
    /// </summary>
    private IPressureLossCalculator GetPressureLossCalculator(IConnectionTreeItem item)
        => _pressureLossCalculators.TryGetValue(item.FamilyFacade.GetPredefinedFamilyFacadeType(), out var calculator)
            ? calculator
            : _pressureLossCalculators.Values.First(c => c.FamilyFacadeType.IsInstanceOfType(item.FamilyFacade));
}
