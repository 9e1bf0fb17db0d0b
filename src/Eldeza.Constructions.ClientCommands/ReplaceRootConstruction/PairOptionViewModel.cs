/*
 * Describes one entry in a pair-selection drop-down: either a place in the new tree or the single
 * no-pair choice. Instances come only from the two factories, which fill in the display data and
 * keep the place private. The view binds to the name, path, indent and enabled state, while code
 * reads the place back through TryGetPlace.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Prisarix.Common.Guard;
using Eldeza.Constructions.ClientCommands.Resources;
using NewPlace = Eldeza.Constructions.Commands.NewRootConstructionAnalysis.NewPlace;

namespace Eldeza.Constructions.ClientCommands.ReplaceRootConstruction
{
    /// <summary>
    /// Пункт выпадающего списка выбора пары: место в новом дереве либо отсутствие пары
    /// (<see cref="NoPair"/>).
    /// </summary>
    public sealed class PairOptionViewModel
    {
        /// <summary>
        /// Each nesting level moves the item right by this amount, and the padding applies on both
        /// sides at every depth.
        /// </summary>
        private const double IndentPerLevel = 12.0;
        private const double ItemPadding = 4.0;

        private readonly NewPlace _place;

        private PairOptionViewModel(
            string name,
            string displayName,
            string fullPath,
            Thickness indent,
            bool isEnabled,
            NewPlace place)
        {
            Name = name;
            DisplayName = displayName;
            FullPath = fullPath;
            Indent = indent;
            IsEnabled = isEnabled;
            _place = place;
        }

        /// <summary>Имя места.</summary>
        public string Name { get; }

        /// <summary>Отображаемое имя пункта.</summary>
        public string DisplayName { get; }

        /// <summary>Полный путь до места.</summary>
        public string FullPath { get; }

        /// <summary>Отступ пункта в списке по глубине вложенности места.</summary>
        public Thickness Indent { get; }

        /// <summary>Можно ли выбрать пункт.</summary>
        public bool IsEnabled { get; }

        internal static PairOptionViewModel NoPair()
        {
            // Uses the same margins as a depth-0 place, an empty path and no place, and is always
            // enabled.
            return new PairOptionViewModel(
                Strings.ReplaceRootNoPair,
                Strings.ReplaceRootNoPair,
                string.Empty,
                new Thickness(ItemPadding, 1.0, ItemPadding, 1.0),
                isEnabled: true,
                place: null);
        }

        internal static PairOptionViewModel Place(NewPlace place, string displayName, int depth, bool isEnabled)
        {
            Guard.ThrowIf.Argument.IsNull(place, nameof(place));
            Guard.ThrowIf.Argument.IsNull(displayName, nameof(displayName));

            // The left margin grows linearly with depth: depth 0 gives 4, and depth 2 gives 4 + 2
            // × 12 = 28. Top and bottom stay at 1.
            return new PairOptionViewModel(
                place.Path.Name,
                displayName,
                place.Path.Text,
                new Thickness(ItemPadding + depth * IndentPerLevel, 1.0, ItemPadding, 1.0),
                isEnabled,
                place);
        }

        /// <summary>
        /// Returns false only for the no-pair entry, because Place rejects a null place.
        /// </summary>
        internal bool TryGetPlace([NotNullWhen(true)] out NewPlace place)
        {
            place = _place;
            return place is not null;
        }
    }
}
