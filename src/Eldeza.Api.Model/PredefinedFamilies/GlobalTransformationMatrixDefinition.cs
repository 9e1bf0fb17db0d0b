/*
 * Declares a family with one property, a transformation matrix grouped under the model coordinate
 * system. Its initializer runs before the constructor body, so the base Initialize call already
 * sees it.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("fcc70871-e268-4e30-b887-20b73219978f")]
public sealed class GlobalTransformationMatrixDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<TransformationMatrix> Transformation { get; } =
        new ExchangePropertyDescription<TransformationMatrix>("Transformation", "Global transformation matrix", "Model coordinate system");

    public GlobalTransformationMatrixDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Global transformation matrix";
}
