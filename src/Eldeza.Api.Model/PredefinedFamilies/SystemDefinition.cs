/*
 * Describes a system family by a string name and a highlight color, both grouped under "System".
 */
using Eldeza.CommonValueObjects;


namespace Eldeza.Api.Model.PredefinedFamilies
{
    [
    FamilyDefinitionId("2e2552af-4d0c-4106-92bd-02828b90d18d")
    ]
    public sealed class SystemDefinition : FamilyDefinitionBase
    {
        protected override string FamilyName => "System";

        /// <summary>
        /// Unlike most Name descriptions alongside it, this one is grouped under "System" with the
        /// label "System name".
        /// </summary>
        public IExchangePropertyDescription<string> Name { get; } =
            new ExchangePropertyDescription<string>(
                "Name",
                "System name",
                "System",
                ""
            );

        /// <summary>
        /// The key is HighlightColor while the label is just "Color"; the value uses the Color
        /// type.
        /// </summary>
        public IExchangePropertyDescription<Color> HighlightColor { get; } =
            new ExchangePropertyDescription<Color>(
                "HighlightColor",
                "Color",
                "System",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SystemDefinition()
        {
            // Runs after both initializers have assigned their descriptions.
            Initialize();
        }
    }
}
