/*
 * Describes the simple leader family as typed exchange property descriptions covering four text
 * pieces, text size and indent, frame and dividing-line flags, background hiding, extension line
 * settings, display mode, position binding and placement, and a link to a product instance by
 * InstanceId. Each key repeats its property name, the label is readable text, and the description
 * argument is empty. Every description except Name sits in the "Leader" group, while Name has a
 * group of its own called "Name". The constructor calls Initialize once all of these initializers
 * have run.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;

using InstanceId = Eldeza.ModelsRepository.DataProvider.InstanceId;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Fixed identifier for this family, distinct from the slope leader's although the two share
    /// most descriptions.
    /// </summary>
    [
    FamilyDefinitionId("d0aa6ee9-775f-4ed7-b56d-eb249ae500bb")
    ]
    public sealed class SimpleLeaderDefinition : FamilyDefinitionBase
    {
        /// <summary>
        /// Display name "Leader", which differs from SlopeLeaderDefinition's "Slope leader".
        /// </summary>
        protected override string FamilyName => "Leader";

        /// <summary>
        /// Numerator, denominator, prefix and suffix texts are four separate plain strings, and
        /// this class sets no format or length for them.
        /// </summary>
        public IExchangePropertyDescription<string> LeaderNumeratorText { get; } =
            new ExchangePropertyDescription<string>(
                "LeaderNumeratorText",
                "Numerator text",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<string> LeaderDenominatorText { get; } =
            new ExchangePropertyDescription<string>(
                "LeaderDenominatorText",
                "Denominator text",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<string> LeaderFrontText { get; } =
            new ExchangePropertyDescription<string>(
                "LeaderFrontText",
                "Prefix text",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<string> LeaderBackText { get; } =
            new ExchangePropertyDescription<string>(
                "LeaderBackText",
                "Suffix text",
                "Leader",
                ""
            );

        /// <summary>
        /// The dividing-line flag exists only in this leader; the slope leader has no counterpart.
        /// </summary>
        public IExchangePropertyDescription<bool> LeaderHasDividingLine { get; } =
            new ExchangePropertyDescription<bool>(
                "LeaderHasDividingLine",
                "Has dividing line",
                "Leader",
                ""
            );

        /// <summary>
        /// Text height is a Length while the indent below is a Distance, so each value must be of
        /// its own unit type.
        /// </summary>
        public IExchangePropertyDescription<Length> LeaderTextHeight { get; } =
            new ExchangePropertyDescription<Length>(
                "LeaderTextHeight",
                "Text height",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<Distance> LeaderIndentAroundText { get; } =
            new ExchangePropertyDescription<Distance>(
                "LeaderIndentAroundText",
                "Indent around text",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<bool> LeaderHasFrame { get; } =
            new ExchangePropertyDescription<bool>(
                "LeaderHasFrame",
                "Has frame",
                "Leader",
                ""
            );

        /// <summary>
        /// Typed by Wipeout rather than bool, unlike the other on/off flags in this class.
        /// </summary>
        public IExchangePropertyDescription<Wipeout> HideBackground { get; } =
            new ExchangePropertyDescription<Wipeout>(
                "HideBackground",
                "Hide background",
                "Leader",
                ""
            );

        /// <summary>
        /// The bool switch for the extension line; its kind and placement are held separately in
        /// LeaderExtensionLineType and LeaderExtensionLinePosition.
        /// </summary>
        public IExchangePropertyDescription<bool> LeaderHasExtensionLine { get; } =
            new ExchangePropertyDescription<bool>(
                "LeaderHasExtensionLine",
                "Has extension line",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<LeaderExtensionLineType> LeaderExtensionLineType { get; } =
            new ExchangePropertyDescription<LeaderExtensionLineType>(
                "LeaderExtensionLineType",
                "Extension line type",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<LeaderDisplayMode> LeaderDisplayMode { get; } =
            new ExchangePropertyDescription<LeaderDisplayMode>(
                "LeaderDisplayMode",
                "Display mode",
                "Leader",
                ""
            );

        /// <summary>
        /// Unlike most keys here, this one has no "Leader" prefix, but it still matches the
        /// property name.
        /// </summary>
        public IExchangePropertyDescription<LeaderPositionBindingKind> PositionBindingKind { get; } =
            new ExchangePropertyDescription<LeaderPositionBindingKind>(
                "PositionBindingKind",
                "Leader position binding kind",
                "Leader",
                ""
            );

        /// <summary>
        /// The position is 2D, and its height is kept apart in LeaderPositionHeight as a Meter
        /// value.
        /// </summary>
        public IExchangePropertyDescription<Position2D> LeaderPosition { get; } =
            new ExchangePropertyDescription<Position2D>(
                "LeaderPosition",
                "Leader position",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<Position2D> LeaderExtensionLinePosition { get; } =
            new ExchangePropertyDescription<Position2D>(
                "LeaderExtensionLinePosition",
                "Extension line position",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<Meter> LeaderPositionHeight { get; } =
            new ExchangePropertyDescription<Meter>(
                "LeaderPositionHeight",
                "Leader position height",
                "Leader",
                ""
            );

        /// <summary>
        /// The using alias at the top of the file makes InstanceId resolve to the DataProvider
        /// type.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> IdOfBoundProductInstance { get; } =
            new ExchangePropertyDescription<InstanceId>(
                "IdOfBoundProductInstance",
                "ID of bound product instance",
                "Leader",
                ""
            );

        /// <summary>
        /// This is the only description in the class whose group is "Name" rather than "Leader".
        /// </summary>
        public IExchangePropertyDescription<string> Name { get; } =
            new ExchangePropertyDescription<string>(
                "Name",
                "Name",
                "Name",
                ""
            );

        /// <summary>
        /// Автоматически сгенерированный публичный конструктор.
        /// </summary>
        public SimpleLeaderDefinition()
        {
            // Runs after all eighteen property initializers have assigned their descriptions.
            Initialize();
        }
    }
}
