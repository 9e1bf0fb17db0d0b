using Eldeza.DwgViewLayoutTemplate;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;

namespace Eldeza.ModelsRepository.DwgViewTemplate.Matching;

/// <summary>
/// Chooses the graphical layout of a DWG view template that an instance is drawn with (written
/// from Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate's and Eldeza.ExportViewToDwg.ExportDataBuilding's callers).
/// </summary>
public interface IConcurrentGraphicalLayoutSelector
{
    /// <summary>
    /// Matches the instance against the template's matchers in their order: the first matcher
    /// with a layout whose instance filters the instance passes gives the selected layout.
    /// </summary>
    GraphicalLayoutSelectionResult SelectGraphicalLayout(IInstanceWithEveryFamily instance, uint? generatedId, ViewDesignTemplate template);
}
