/*
 * Declares the IFC mapping profile family with no properties of its own, and the constructor only
 * calls the base Initialize.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("18257080-7c76-4c92-acf1-4f9bdf21c415")]
public sealed class IfcMappingProfileDefinition : FamilyDefinitionBase
{
    public IfcMappingProfileDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "IFC mapping profile";
}
