/*
 * View model for editing a graphic symbol's description and category. Both values must be non-null
 * and raise PropertyChanged whenever they are set. Categories is built on each read from the
 * Hierarchy of every entry the cache provides, with duplicates removed, so it reflects the cache
 * at the time of the read.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.Common.Guard;

namespace Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor
{
    public sealed class EditGraphicSymbolMetadataViewModel : INotifyPropertyChanged
    {
        private string _description;
        private string _category;
        private readonly IConcurrentGraphicSymbolDataInMemoryCache _graphicSymbolCache;

        public EditGraphicSymbolMetadataViewModel(
            string description, 
            string category,
            IConcurrentGraphicSymbolDataInMemoryCache graphicSymbolCache)
        {

            // Empty strings pass these checks; only null is rejected.
            Guard.ThrowIf.Argument.IsNull(description, nameof(description));
            Guard.ThrowIf.Argument.IsNull(category, nameof(category));
            Guard.ThrowIf.Argument.IsNull(graphicSymbolCache, nameof(graphicSymbolCache));

            _description = description;
            _category = category;
            _graphicSymbolCache = graphicSymbolCache;
        }

        public string Description
        {
            get => _description;
            set
            {
                // Null throws, and the stored value stays unchanged.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _description = value;
                // CallerMemberName fills in "Description", so bindings to this property refresh.
                OnPropertyChanged();
            }
        }

        public string Category
        {
            get => _category;
            set
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                _category = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nothing is cached: each read calls Provide() again and builds a new list. For example,
        /// hierarchies "A", "B", "A" yield two entries, "A" and "B".
        /// </summary>
        public IReadOnlyList<string> Categories => _graphicSymbolCache.Provide()
            .Select(d => d.Hierarchy)
            .Distinct()
            .ToList();

        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
