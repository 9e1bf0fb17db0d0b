/*
 * Base class for tree items that notify listeners through the inherited OnPropertyChanged. The
 * Name, NameAnnotation and Tooltip setters reject null, and like the IsExpanded and IsEnabled
 * setters they return without notifying when the value is unchanged. Expansion depends on the
 * overridable IsExpandable, and subclasses can react to expansion changes through
 * OnAfterIsExpandedChanged. Each item creates and owns its own VisualStyleProvider.
 */
using Prisarix.Common.Extensions;
using System;
using System.Drawing;

namespace Eldeza.Windows.Input.TreeViewItem
{
    public abstract class TreeViewItem : Notifier
    {
        private string _tooltip;
        private bool _isEnabled;
        private FormattedText _formattedName;
        private FormattedText _nameAnnotation;
        private Bitmap? _icon;

        /// <summary>
        /// New items start expanded.
        /// </summary>
        private bool _isExpanded = true;

        /// <summary>
        /// The name is checked before use, and the tooltip defaults to that same string. For
        /// example, a new item named "Foo" has Name.Text "Foo", Tooltip "Foo", an empty annotation,
        /// and is enabled.
        /// </summary>
        protected TreeViewItem(string name)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));

            _formattedName = new FormattedText(name);
            _nameAnnotation = FormattedText.Empty;

            _tooltip = name;
            _isEnabled = true;
            VisualStyleProvider = new TreeViewItemVisualStyleProvider();
        }

        public FormattedText Name
        {
            get => _formattedName;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                // Equal values raise no change notification.
                if (value.Equals(_formattedName))
                {
                    return;
                }

                _formattedName = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        public FormattedText NameAnnotation
        {
            get => _nameAnnotation;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                if (value.Equals(_nameAnnotation))
                {
                    return;
                }

                _nameAnnotation = value;
                OnPropertyChanged(nameof(NameAnnotation));
            }
        }

        public TreeViewItemVisualStyleProvider VisualStyleProvider { get; }

        public string Tooltip
        {
            get => _tooltip;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                // The comparison is ordinal and case-sensitive, so changing "a" to "A" counts as a
                // change and notifies.
                if (_tooltip.Equals(value, StringComparison.Ordinal))
                {
                    return;
                }

                _tooltip = value;
                OnPropertyChanged(nameof(Tooltip));
            }
        }

        /// <summary>
        /// A subclass returning false makes IsExpanded read false and ignore writes, while the
        /// stored _isExpanded keeps its last value.
        /// </summary>
        protected virtual bool IsExpandable => true;

        public bool IsExpanded
        {
            // Non-expandable items always report collapsed, whatever value was last stored.
            get => IsExpandable && _isExpanded;
            set
            {
                // Writes to a non-expandable item are dropped without raising any event or calling
                // the hook.
                if (!IsExpandable || _isExpanded == value)
                {
                    return;
                }

                _isExpanded = value;
                // The subclass hook runs before PropertyChanged and IsExpandedChanged, so
                // listeners see the hook's effects, such as collapsed children.
                OnAfterIsExpandedChanged();

                OnPropertyChanged(nameof(IsExpanded));
                IsExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Subclasses may override this, but the base setter notifies only when the value actually
        /// differs.
        /// </summary>
        public virtual bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }

                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// The base implementation reports every item as highlighted, and subclasses may override
        /// it.
        /// </summary>
        public virtual bool IsHighlighted => true;

        public virtual Bitmap? Icon
        {
            get => _icon;
            set
            {
                // There is no equality check, so each assignment raises PropertyChanged, even when
                // the same icon is set again.
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        public event EventHandler<EventArgs>? IsExpandedChanged;

        /// <summary>
        /// Empty by default, and called only from the IsExpanded setter after the field has
        /// changed.
        /// </summary>
        protected virtual void OnAfterIsExpandedChanged()
        {
        }

        /// <summary>
        /// Returns only the name's text, so the annotation is not included.
        /// </summary>
        public override string ToString() => Name.Text;
    }
}
