using Eldeza.Constructions.ClientLogic.OldLevelsConversion;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    ///   A proposed product with its root construction, the root construction it replaces
    ///   (<see cref="ReplacedRootConstructionNote"/>) and the remarks about it
    ///   (<see cref="RootConstructionInsertionError"/>, <see cref="UnresolvedSiteConflict"/>,
    ///   <see cref="NotConvertedOldBuildingsAndLevelsNotice"/>).
    /// </summary>
    public sealed class ProposedProductViewModel
    {
        internal ProposedProductViewModel(ProposedProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            Name = product.Name;
            ProposedConstruction? rootConstruction;
            // The out value is read even when the call reports false; it is null then and the
            // fallback text is shown.
            HasRootConstruction = product.TryGetRootConstruction(out rootConstruction);
            RootConstructionText = rootConstruction is null
                ? Eldeza.Constructions.ClientCommands.Resources.Strings.WithoutConstruction
                : ConstructionCaptions.JoinNameAndNumber(rootConstruction.Name, rootConstruction.Number);

            ProposedConstruction? replacedRootConstruction;
            if (product.TryGetReplacedRootConstruction(out replacedRootConstruction))
            {
                string replacedCaption =
                    ConstructionCaptions.JoinNameAndNumber(replacedRootConstruction.Name,
                        replacedRootConstruction.Number);
                // The replaced caption is quoted once and reused in both the note and the tooltip.
                string quoted = string.Format(ClientCommands.Resources.Strings.ConvertOldLevelsQuotedName, replacedCaption);
                ReplacedRootConstructionNote = string.Format(ClientCommands.Resources.Strings.ConvertOldLevelsInsteadOfRoot, quoted);
                RootConstructionToolTip =
                    string.Format(ClientCommands.Resources.Strings.ConvertOldLevelsRootConstructionInsteadOf, RootConstructionText, quoted);
            }
            else
            {
                ReplacedRootConstructionNote = string.Empty;
                // Without a replaced root, the tooltip just repeats the root construction text.
                RootConstructionToolTip = RootConstructionText;
            }

            // Absent remarks become empty strings, so the Has… flags below test the length rather
            // than null.
            RootConstructionInsertionError = product.TryGetRootConstructionInsertionError(out string? insertionError)
                ? insertionError
                : string.Empty;
            UnresolvedSiteConflict =
                product.TryGetUnresolvedSiteConflict(out string? unresolvedConflict) ? unresolvedConflict : string.Empty;
            NotConvertedOldBuildingsAndLevelsNotice =
                product.TryGetNotConvertedOldBuildingsAndLevelsNotice(out string? notElementsOfTypicalProduct)
                    ? notElementsOfTypicalProduct
                    : string.Empty;
        }

        public string Name { get; }

        public bool HasRootConstruction { get; }

        public string RootConstructionText { get; }

        /// <summary>The note about the root construction that is replaced, or empty if there is none.</summary>
        public string ReplacedRootConstructionNote { get; }

        public string RootConstructionToolTip { get; }

        /// <summary>The error inserting the root construction, or empty if there is none.</summary>
        public string RootConstructionInsertionError { get; }

        public bool HasRootConstructionInsertionError => RootConstructionInsertionError.Length > 0;

        /// <summary>The unresolved site conflict, or empty if there is none.</summary>
        public string UnresolvedSiteConflict { get; }

        public bool HasUnresolvedSiteConflict => UnresolvedSiteConflict.Length > 0;

        /// <summary>
        /// The notice about old buildings and levels that are not converted, or empty if there is none.
        /// </summary>
        public string NotConvertedOldBuildingsAndLevelsNotice { get; }

        public bool HasNotConvertedOldBuildingsAndLevels => NotConvertedOldBuildingsAndLevelsNotice.Length > 0;

        /// <summary>Whether there is any remark to show at all.</summary>
        public bool HasRemark =>
            HasRootConstructionInsertionError || HasUnresolvedSiteConflict || HasNotConvertedOldBuildingsAndLevels;
    }
}
