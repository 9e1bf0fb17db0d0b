using Eldeza.Constructions.ClientLogic.OldLevelsConversion;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    ///   One choice of product for a level: a proposed typical level or an existing level product.
    /// </summary>
    public sealed class LevelProductChoiceViewModel
    {
        /// <summary>
        /// Text is required here; the typical level may be null, and ExistingLevelProduct stays
        /// null for this kind of choice.
        /// </summary>
        internal LevelProductChoiceViewModel(string text, ProposedTypicalLevel typicalLevel)
        {
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));

            Text = text;
            TypicalLevel = typicalLevel;
        }

        internal LevelProductChoiceViewModel(ExistingLevelProduct existingLevelProduct)
        {
            Guard.ThrowIf.Argument.IsNull(existingLevelProduct, nameof(existingLevelProduct));

            // The unique name is shown, so two existing products never look the same in the list.
            Text = existingLevelProduct.UniqueName;
            ExistingLevelProduct = existingLevelProduct;
        }

        public string Text { get; }

        /// <summary>The proposed typical level of the choice, if any.</summary>
        internal ProposedTypicalLevel TypicalLevel { get; }

        /// <summary>The existing level product of the choice, if any.</summary>
        internal ExistingLevelProduct ExistingLevelProduct { get; }
    }
}
