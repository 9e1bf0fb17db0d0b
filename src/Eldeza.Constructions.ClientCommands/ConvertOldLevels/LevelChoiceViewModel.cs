using Eldeza.Constructions.ClientLogic.OldLevelsConversion;

namespace Eldeza.Constructions.ClientCommands.ConvertOldLevels
{
    /// <summary>
    ///   A choice of level for a replaced old building or level:
    ///   an existing level it could join or a new level of its own.
    /// </summary>
    public sealed class LevelChoiceViewModel
    {
        /// <summary>
        /// Only the factory methods build choices, so ExistingLevel is null exactly for the
        /// new-level choices.
        /// </summary>
        private LevelChoiceViewModel(ProposedConstruction existingLevel, string text)
        {
            ExistingLevel = existingLevel;
            Text = text;
        }

        public string Text { get; }

        /// <summary>The level the choice joins, or <see langword="null"/> for the choice of a new level.</summary>
        internal ProposedConstruction ExistingLevel { get; }

        internal static LevelChoiceViewModel OfExistingLevel(ProposedConstruction existingLevel)
        {
            Guard.ThrowIf.Argument.IsNull(existingLevel, nameof(existingLevel));

            return new LevelChoiceViewModel(existingLevel,
                ConstructionCaptions.JoinLevelCaptionAndPlace(existingLevel));
        }

        internal static LevelChoiceViewModel OfNewLevel()
        {
            // Both new-level factories leave ExistingLevel null; selecting either moves the old
            // element to a new level, the text alone differs.
            return new LevelChoiceViewModel(existingLevel: null,
                Eldeza.Constructions.ClientCommands.Resources.Strings.ConvertOldLevelsNewLevelKeepingStart);
        }

        /// <summary>
        /// The choice of a new level shared with <paramref name="otherInsertion"/>.
        /// </summary>
        internal static LevelChoiceViewModel OfNewLevelSharedWith(ProposedConstruction otherInsertion)
        {
            Guard.ThrowIf.Argument.IsNull(otherInsertion, nameof(otherInsertion));

            // Names the other insertion that gives the new level its start, so the user sees who
            // shares it.
            string otherCaption = ConstructionCaptions.JoinNameAndNumber(otherInsertion.Name, otherInsertion.Number);
            string text = string.Format(Eldeza.Constructions.ClientCommands.Resources.Strings.ConvertOldLevelsNewLevelSharedWith, otherCaption);
            return new LevelChoiceViewModel(existingLevel: null, text);
        }
    }
}
