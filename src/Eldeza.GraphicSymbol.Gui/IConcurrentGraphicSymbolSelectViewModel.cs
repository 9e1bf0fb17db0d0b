/*
 * Exposes a tree of items, a filtered list of symbol view models, two filter strings, the selected
 * tree item and symbol, and Save; implementers announce changes through PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eldeza.GraphicSymbol.Gui.GraphicSymbolMetadataEditor;

namespace Eldeza.GraphicSymbol.Gui
{
    public interface IConcurrentGraphicSymbolSelectViewModel: INotifyPropertyChanged
    {
        IConcurrentGraphicSymbolViewModel? SelectedGraphicSymbolData { get; set; }

        IReadOnlyList<GraphicSymbolTreeListBoxItem> GraphicSymbolsHierarchy { get; }
        GraphicSymbolTreeListBoxItem? SelectedGraphicSymbolTreeListBoxItem { get; set; }
        IReadOnlyList<IConcurrentGraphicSymbolViewModel> FilteredGraphicSymbolDatas { get; }
        string CategoryFilter { get; set; }
        string GraphicSymbolFilter { get; set; }

        void Save();

    }
}
