/*
 * Describes the specification type family with one description whose value is a SpecificationType,
 * grouped under "View parameters".
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("136fc98a-4284-4c87-bed4-0657a60ab966")
    ]
    public sealed class SpecificationTypeDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "Specification type";

        /// <summary>
        /// The property and its value type share the name SpecificationType.
        /// </summary>
        public IExchangePropertyDescription<SpecificationType> SpecificationType { get; } =
            new ExchangePropertyDescription<SpecificationType>(
                "SpecificationType",
                "Specification type",
                "View parameters",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SpecificationTypeDefinition()
        {
            // Runs after the single initializer has run.
            Initialize();
        }
    }
}
