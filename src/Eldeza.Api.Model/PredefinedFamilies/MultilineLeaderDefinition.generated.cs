/*
 * Describes a multiline leader family through sixteen typed descriptions. Fifteen of them sit
 * under the "Leader" group and cover text, frame, background, extension line, display mode and
 * position, plus a Name description under its own "Name" group. Each description is created by its
 * initializer before the constructor calls Initialize. FamilyName returns "Multiline leader",
 * which differs from the "Leader" group string.
 */
namespace Eldeza.Api.Model.PredefinedFamilies {
    [FamilyDefinitionId("ab8e9f33-bf7d-4de0-ae4a-95300b28a81d")]
    public sealed class MultilineLeaderDefinition: FamilyDefinitionBase {
        /// <summary>
        /// The text uses MultilineString rather than string. Only some properties carry the
        /// "Multiline" prefix, others use "Leader", and HideBackground, PositionBindingKind and
        /// IdOfBoundProductInstance have neither, so names alone do not show group membership.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.CommonValueObjects.MultilineString> MultilineLeaderText { get; } = new ExchangePropertyDescription<Eldeza.CommonValueObjects.MultilineString>("MultilineLeaderText", "Text", @"Leader", @"");
        public IExchangePropertyDescription<bool> MultilineLeaderHasLedges { get; } = new ExchangePropertyDescription<bool>("MultilineLeaderHasLedges", "Has ledges", @"Leader", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderAttachmentPoint> MultilineLeaderAttachmentPoint { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderAttachmentPoint>("MultilineLeaderAttachmentPoint", "Attachment point", @"Leader", @"");
        /// <summary>
        /// Text height is a Length, while the indent around the text on the next line is a
        /// Distance: two separate value types from the same namespace.
        /// </summary>
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length> LeaderTextHeight { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Length>("LeaderTextHeight", "Text height", @"Leader", @"");
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Distance> LeaderIndentAroundText { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Distance>("LeaderIndentAroundText", "Indent around text", @"Leader", @"");
        /// <summary>
        /// Frame and extension line are bool flags. The extension line also has its own
        /// LeaderExtensionLineType and Position2D below, held as separate descriptions from the
        /// flag.
        /// </summary>
        public IExchangePropertyDescription<bool> LeaderHasFrame { get; } = new ExchangePropertyDescription<bool>("LeaderHasFrame", "Has frame", @"Leader", @"");
        /// <summary>
        /// HideBackground is typed as Wipeout from the Leaders.Enums namespace, not as bool, even
        /// though it sits among bool flags.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.Wipeout> HideBackground { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.Wipeout>("HideBackground", "Hide background", @"Leader", @"");
        public IExchangePropertyDescription<bool> LeaderHasExtensionLine { get; } = new ExchangePropertyDescription<bool>("LeaderHasExtensionLine", "Has extension line", @"Leader", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderExtensionLineType> LeaderExtensionLineType { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderExtensionLineType>("LeaderExtensionLineType", "Extension line type", @"Leader", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderDisplayMode> LeaderDisplayMode { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderDisplayMode>("LeaderDisplayMode", "Display mode", @"Leader", @"");
        /// <summary>
        /// Position is described by four separate values: a binding kind, a Position2D, a height
        /// typed as Meter from InternationalSystemOfUnits rather than as Length, and a bound
        /// product InstanceId.
        /// </summary>
        public IExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind> PositionBindingKind { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.BasicData.Leaders.Enums.LeaderPositionBindingKind>("PositionBindingKind", "Leader position binding kind", @"Leader", @"");
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Position2D> LeaderPosition { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Position2D>("LeaderPosition", "Leader position", @"Leader", @"");
        public IExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Position2D> LeaderExtensionLinePosition { get; } = new ExchangePropertyDescription<Prisarix.Common.ValueObjects.Common.Position2D>("LeaderExtensionLinePosition", "Extension line position", @"Leader", @"");
        public IExchangePropertyDescription<Prisarix.Common.InternationalSystemOfUnits.Meter> LeaderPositionHeight { get; } = new ExchangePropertyDescription<Prisarix.Common.InternationalSystemOfUnits.Meter>("LeaderPositionHeight", "Leader position height", @"Leader", @"");
        public IExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId> IdOfBoundProductInstance { get; } = new ExchangePropertyDescription<Eldeza.ModelsRepository.DataProvider.InstanceId>("IdOfBoundProductInstance", "ID of bound product instance", @"Leader", @"");
        /// <summary>
        /// Name uses the same name, label and group strings as the Name description in
        /// ProductNameDefinition and in the product instance definitions in this document.
        /// </summary>
        public IExchangePropertyDescription<string> Name { get; } = new ExchangePropertyDescription<string>("Name", "Name", @"Name", @"");
        public MultilineLeaderDefinition() { Initialize(); }
        protected override string FamilyName { get { return @"Multiline leader"; } }
    }
}
