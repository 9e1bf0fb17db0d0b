/*
 * Declares the level family. It has two strings for the level number and level name, plus four
 * sizes along the X and Y axes in both directions, typed as Length. The constructor calls the base
 * Initialize after all six initializers have run.
 */
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("db5da313-fcb2-4e69-8e89-b895c4a8963e")]
public sealed class LevelDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<string> Label { get; } = new ExchangePropertyDescription<string>("Label", "Level number", "Level");

    public IExchangePropertyDescription<string> StoreyName { get; } = new ExchangePropertyDescription<string>("StoreyName", "Level name", "Level");

    /// <summary>
    /// BackX, AheadX, BackY and AheadY share the Design parameters group, while the two strings
    /// above are grouped under Level.
    /// </summary>
    public IExchangePropertyDescription<Length> BackX { get; } = new ExchangePropertyDescription<Length>("BackX", "Axis X back size", "Design parameters");

    public IExchangePropertyDescription<Length> AheadX { get; } = new ExchangePropertyDescription<Length>("AheadX", "Axis X size", "Design parameters");

    public IExchangePropertyDescription<Length> BackY { get; } = new ExchangePropertyDescription<Length>("BackY", "Axis Y back size", "Design parameters");

    public IExchangePropertyDescription<Length> AheadY { get; } = new ExchangePropertyDescription<Length>("AheadY", "Axis Y size", "Design parameters");

    public LevelDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Level";
}
