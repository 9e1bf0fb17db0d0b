/*
 * One choice shown for a row: keep, unbind, remove the object, or set a specific construction
 * candidate, each with its display text. The constructor is private, so the four factory methods
 * are the only way to create an option. Only Construction stores a candidate, which makes
 * TryGetConstruction succeed only for that kind.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Constructions.Commands;
using ConstructionResources = Eldeza.Constructions.ClientCommands.Resources.Strings;

namespace Eldeza.Constructions.ClientCommands.ConstructionProblemsFix
{
    public sealed class FixOptionViewModel
    {
        private readonly OptionKind _kind;
        private readonly ConstructionCandidate _construction;

        private FixOptionViewModel(string text, OptionKind kind, ConstructionCandidate construction)
        {
            Text = text;
            _kind = kind;
            _construction = construction;
        }

        public string Text { get; }

        internal bool Unbinds => _kind == OptionKind.Unbind;
        internal bool Removes => _kind == OptionKind.Remove;
        internal bool KeepsAsIs => _kind == OptionKind.Keep;

        /// <summary>
        /// Keep, Unbind and Remove take their text from resources and carry no candidate.
        /// </summary>
        internal static FixOptionViewModel Keep()
        {
            return new FixOptionViewModel(ConstructionResources.FixOptionKeep, OptionKind.Keep, null);
        }

        internal static FixOptionViewModel Unbind()
        {
            return new FixOptionViewModel(ConstructionResources.FixOptionUnbind, OptionKind.Unbind, null);
        }

        internal static FixOptionViewModel Remove()
        {
            return new FixOptionViewModel(ConstructionResources.FixOptionRemoveObject, OptionKind.Remove, null);
        }

        /// <summary>
        /// Both arguments are required because the candidate is what TryGetConstruction returns and
        /// the text is what the row shows.
        /// </summary>
        internal static FixOptionViewModel Construction(ConstructionCandidate construction, string text)
        {
            Guard.ThrowIf.Argument.IsNull(construction, nameof(construction));
            Guard.ThrowIf.Argument.IsNull(text, nameof(text));

            return new FixOptionViewModel(text, OptionKind.SetConstruction, construction);
        }

        /// <summary>
        /// The kind is tested through the stored candidate: only SetConstruction options have a
        /// non-null one.
        /// </summary>
        internal bool TryGetConstruction([MaybeNullWhen(false)] out ConstructionCandidate construction)
        {
            construction = _construction;
            return construction != null;
        }

        /// <summary>
        /// SetConstruction has no predicate property; callers detect it with TryGetConstruction.
        /// </summary>
        private enum OptionKind
        {
            Keep,
            Unbind,
            SetConstruction,
            Remove
        }
    }
}
