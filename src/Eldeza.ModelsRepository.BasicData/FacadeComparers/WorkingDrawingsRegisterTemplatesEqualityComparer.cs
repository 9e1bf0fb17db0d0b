using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IWorkingDrawingsRegisterTemplates"/> facades by their family and their property values.
/// </summary>
public static class WorkingDrawingsRegisterTemplatesEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IWorkingDrawingsRegisterTemplates x, IWorkingDrawingsRegisterTemplates y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.SheetsTemplateId, y.SheetsTemplateId) &&
               Equals(x.DocumentsTemplateId, y.DocumentsTemplateId);
    }
}
