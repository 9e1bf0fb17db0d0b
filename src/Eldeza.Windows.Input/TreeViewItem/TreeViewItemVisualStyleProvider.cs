/*
 * Holds the highlighting text for one tree item and notifies listeners through the inherited
 * OnPropertyChanged only when the new value differs.
 */
using Prisarix.Common.Extensions;
using System;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public sealed class TreeViewItemVisualStyleProvider : Notifier
    {
        private string _highlightingText;

        public TreeViewItemVisualStyleProvider()
        {
            // Starts empty, and the setter rejects null, so the value is never null.
            _highlightingText = string.Empty;
        }

        public string HighlightingText
        {
            get => _highlightingText;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));

                // The comparison is ordinal, so a change in letter case alone still replaces the
                // value and notifies.
                if (_highlightingText.Equals(value, StringComparison.Ordinal))
                {
                    return;
                }

                _highlightingText = value;
                OnPropertyChanged(nameof(HighlightingText));
            }
        }
    }
}
