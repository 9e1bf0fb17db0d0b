using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// The project's property grid: the description of the objects it shows.
/// </summary>
public interface IConcurrentProjectPropertyGridViewModel
{
    /// <summary>
    /// The description shown; null when nothing is selected.
    /// </summary>
    ObjectDescription? ObjectDescription { get; set; }
}
