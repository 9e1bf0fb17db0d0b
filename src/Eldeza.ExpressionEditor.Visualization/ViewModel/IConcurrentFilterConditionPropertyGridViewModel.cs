using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.ExpressionEditor.Visualization.ViewModel;

/// <summary>
/// The property grid a filter condition is edited in.
/// </summary>
public interface IConcurrentFilterConditionPropertyGridViewModel
{
    ObjectDescription ObjectDescription { get; set; }
}
