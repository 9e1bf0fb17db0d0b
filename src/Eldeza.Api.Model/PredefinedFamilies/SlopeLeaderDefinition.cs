/*
 * Describes the slope leader family with the same descriptions, keys and labels as
 * SimpleLeaderDefinition, except that the numerator, denominator, prefix and suffix texts and the
 * dividing-line flag are replaced by a single SlopeLeaderText string. Every description except
 * Name is grouped under "Leader". Initialize is called from the constructor once all fourteen
 * initializers have run.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.DataProvider;

using InstanceId = Eldeza.ModelsRepository.DataProvider.InstanceId;

namespace Eldeza.Api.Model.PredefinedFamilies
{
    /// <summary>
    /// Fixed identifier that keeps this family apart from the simple leader, whose property set
    /// largely overlaps.
    /// </summary>
    [
    FamilyDefinitionId("4e32bea4-2b50-4054-9944-37558a37d256")
    ]
    public sealed class SlopeLeaderDefinition : FamilyDefinitionBase
    {
        /// <summary>
        /// The display name "Slope leader" differs from the "Leader" used by
        /// SimpleLeaderDefinition.
        /// </summary>
        protected override string FamilyName => "Slope leader";

        /// <summary>
        /// The slope leader's only text, a single string, in place of the four text pieces of the
        /// simple leader.
        /// </summary>
        public IExchangePropertyDescription<string> SlopeLeaderText { get; } =
            new ExchangePropertyDescription<string>(
                "SlopeLeaderText",
                "Text",
                "Leader",
                ""
            );

        public IExchangePropertyDescription<Length> LeaderTextHeight { get; } =
            new ExchangePropertyDescription<Length>(
                "LeaderTextHeight",
                "Text height",
                "Leader",
                ""
            );

        /// <summary>
        /// The indent is a Distance while the text height above is a Length, matching the simple
        /// leader's types.
        /// </summary>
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
        /// Typed by Wipeout, not bool like the neighbouring flags.
        /// </summary>
        public IExchangePropertyDescription<Wipeout> HideBackground { get; } =
            new ExchangePropertyDescription<Wipeout>(
                "HideBackground",
                "Hide background",
                "Leader",
                ""
            );

        /// <summary>
        /// Only the bool switch for the extension line; the line's type and position follow as
        /// separate descriptions.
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

        public IExchangePropertyDescription<LeaderPositionBindingKind> PositionBindingKind { get; } =
            new ExchangePropertyDescription<LeaderPositionBindingKind>(
                "PositionBindingKind",
                "Leader position binding kind",
                "Leader",
                ""
            );

        /// <summary>
        /// A 2D position, with its height kept separately in LeaderPositionHeight as a Meter.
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
        /// InstanceId here is the DataProvider type picked by the using alias at the top of the
        /// file.
        /// </summary>
        public IExchangePropertyDescription<InstanceId> IdOfBoundProductInstance { get; } =
            new ExchangePropertyDescription<InstanceId>(
                "IdOfBoundProductInstance",
                "ID of bound product instance",
                "Leader",
                ""
            );

        /// <summary>
        /// The only description grouped under "Name" instead of "Leader".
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
        public SlopeLeaderDefinition()
        {
            // All fourteen descriptions are already assigned when this call runs.
            Initialize();
        }
    }
}
