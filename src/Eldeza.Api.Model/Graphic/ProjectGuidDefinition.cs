namespace Eldeza.Api.Model.Graphic;

/// <summary>
/// The family that assigns a product to a project: its key property is the project's id.
/// </summary>
[FamilyDefinitionId("1e00f5b6-9bc2-4e56-8a61-3bf29c20ca7d")]
public sealed class ProjectGuidDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<Guid> ProjectId { get; } = new ExchangePropertyDescription<Guid>("ProjectId", "Project id", "Project", "");

    public ProjectGuidDefinition()
    {
        Initialize();
    }

    protected override string FamilyName => "Project";
}
