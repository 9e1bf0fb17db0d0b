/*
 * Declares a family with no properties whose FamilyName reads "Design template", and the
 * constructor only calls the base Initialize.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("5085c61c-8017-4b5b-a78b-9521a6c20e46")]
public sealed class LeaderTemplateDefinition : FamilyDefinitionBase
{
    public LeaderTemplateDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Design template";
}
