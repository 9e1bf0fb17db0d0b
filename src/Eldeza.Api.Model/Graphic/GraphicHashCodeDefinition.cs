namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// The family that identifies a graphic product by the hash of its compressed mesh.
/// </summary>
[FamilyDefinitionId("66169a35-d2fb-4a9a-80fe-f9f5b6384083")]
public sealed class GraphicHashCodeDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<string> HashCode { get; } = new ExchangePropertyDescription<string>("HashCode", "Mesh hash", "Graphics", "");

    public GraphicHashCodeDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Graphic hash";
}
