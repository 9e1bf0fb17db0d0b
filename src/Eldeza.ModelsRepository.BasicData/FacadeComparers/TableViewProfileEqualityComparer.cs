using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.TableView;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ITableViewProfile"/> facades by their family and their property values.
/// </summary>
public static class TableViewProfileEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ITableViewProfile x, ITableViewProfile y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.GlobalCounterInitialValue, y.GlobalCounterInitialValue) &&
               Equals(x.ContentControlGroup, y.ContentControlGroup) &&
               Equals(x.ControlElementsFiltering, y.ControlElementsFiltering) &&
               Equals(x.ControlElementsDuplication, y.ControlElementsDuplication) &&
               Equals(x.HideEmptyColumnsInEditor, y.HideEmptyColumnsInEditor) &&
               Equals(x.ExportToWordTemplate, y.ExportToWordTemplate) &&
               Equals(x.ExportToDwgTemplate, y.ExportToDwgTemplate) &&
               Equals(x.TitlePageTemplate, y.TitlePageTemplate) &&
               Equals(x.FirstPageTemplate, y.FirstPageTemplate) &&
               Equals(x.SubsequentPagesTemplate, y.SubsequentPagesTemplate);
    }
}
