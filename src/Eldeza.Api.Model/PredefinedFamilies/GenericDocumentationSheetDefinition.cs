/*
 * Declares the generic sheet family with no property descriptions: the constructor only calls the
 * base Initialize, and FamilyName is fixed.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("2da14f46-bba7-488a-9d8f-015e969afd94")]
public sealed class GenericDocumentationSheetDefinition : FamilyDefinitionBase
{
    public GenericDocumentationSheetDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Generic sheet";
}
