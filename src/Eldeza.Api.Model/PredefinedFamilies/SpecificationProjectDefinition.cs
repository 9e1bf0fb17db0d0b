
/*
 * Describes the project-level specification settings: a bool for inclusion in the specification
 * and a string comment, both grouped under "Specification".
 */
namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("92b6380b-848a-43c2-847b-c953a8285fcb")
    ]
    public sealed class SpecificationProjectDefinition : FamilyDefinitionBase
    {
        /// <summary>
        /// The display name is "Project. Specification", with a period inside it.
        /// </summary>
        protected override string FamilyName => "Project. Specification";

        /// <summary>
        /// The key is IncludeInSpecification and the value is a plain bool, with no third state.
        /// </summary>
        public IExchangePropertyDescription<bool> IncludeInSpecification { get; } =
            new ExchangePropertyDescription<bool>(
                "IncludeInSpecification",
                "Include in specification",
                "Specification",
                ""
            );

        /// <summary>
        /// The key is Comment while the label reads "Specification comment"; the value is a free
        /// string.
        /// </summary>
        public IExchangePropertyDescription<string> Comment { get; } =
            new ExchangePropertyDescription<string>(
                "Comment",
                "Specification comment",
                "Specification",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpecificationProjectDefinition()
        {
            // Runs after both initializers have assigned their descriptions.
            Initialize();
        }
    }
}
