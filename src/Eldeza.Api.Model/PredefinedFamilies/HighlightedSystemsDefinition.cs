/*
 * Declares a family holding a read-only list of repository object ids for highlighted systems. The
 * property initializer runs first, and the constructor body then calls the base Initialize.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.PredefinedFamilies;

[FamilyDefinitionId("3a5428a9-516c-42c9-8ae8-38e91ec71eea")]
public sealed class HighlightedSystemsDefinition : FamilyDefinitionBase
{
    public IExchangePropertyDescription<IReadOnlyList<RepositoryObjectId>> HighlightedSystemsProductIds { get; } =
        new ExchangePropertyDescription<IReadOnlyList<RepositoryObjectId>>("HighlightedSystemsProductIds", "Highlighted systems", "System");

    public HighlightedSystemsDefinition()
    {
        Initialize();
    }
    
    protected override string FamilyName => "Highlighted systems";
}
