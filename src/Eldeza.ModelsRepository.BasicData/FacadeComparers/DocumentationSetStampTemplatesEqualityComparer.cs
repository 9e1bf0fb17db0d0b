using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDocumentationSetStampTemplates"/> facades by their family and their property values.
/// </summary>
public static class DocumentationSetStampTemplatesEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDocumentationSetStampTemplates x, IDocumentationSetStampTemplates y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.MainSetTitleTemplateId, y.MainSetTitleTemplateId) &&
               Equals(x.DocumentTitleTemplateId, y.DocumentTitleTemplateId) &&
               Equals(x.Form3TemplateId, y.Form3TemplateId) &&
               Equals(x.Form5TemplateId, y.Form5TemplateId) &&
               Equals(x.Form6TemplateId, y.Form6TemplateId) &&
               Equals(x.InventoryTemplateId, y.InventoryTemplateId) &&
               Equals(x.ApprovalTemplateId, y.ApprovalTemplateId) &&
               Equals(x.SecondApprovalTemplateId, y.SecondApprovalTemplateId) &&
               Equals(x.ThirdApprovalTemplateId, y.ThirdApprovalTemplateId) &&
               Equals(x.PageNumberingTemplateId, y.PageNumberingTemplateId);
    }
}
