using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDocumentationProject"/> facades by their family and their property values.
/// </summary>
public static class DocumentationProjectEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDocumentationProject x, IDocumentationProject y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Code, y.Code) &&
               Equals(x.EnterpriseName, y.EnterpriseName) &&
               Equals(x.BuildingName, y.BuildingName) &&
               Equals(x.Stage, y.Stage) &&
               Equals(x.DeveloperOrganization, y.DeveloperOrganization) &&
               Equals(x.Customer, y.Customer) &&
               Equals(x.StageInWords, y.StageInWords) &&
               Equals(x.Participant5WorkType, y.Participant5WorkType) &&
               Equals(x.Participant6WorkType, y.Participant6WorkType);
    }
}
