/*
 * Declares view parameters for isometric dwg output: a projection matrix for the camera direction
 * and a bool flag for hiding auxiliary graphics. The constructor calls the base Initialize after
 * both initializers.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("96df03d6-4b10-4475-81ed-0aa64b8e45ba")]
public sealed class IsometricDwgViewParametersDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<ProjectionTransformationMatrix> CameraDirection { get; } =
        new ExchangePropertyDescription<ProjectionTransformationMatrix>("CameraDirection", "Camera direction", "View parameters");

    /// <summary>
    /// Unlike CameraDirection, this description passes a fourth string that spells out what the
    /// flag hides.
    /// </summary>
    public IExchangePropertyDescription<bool> HideTraceInternals { get; } =
        new ExchangePropertyDescription<bool>("HideTraceInternals", "Hide auxiliary graphics", "View parameters", "Hide room contours, connection points and axes");

    public IsometricDwgViewParametersDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Isometric dwg view parameters";
}
