namespace Eldeza.TableView.Visualization.Implementation;

/// <summary>
/// Handles the addition of a column item to the table view profile editor's tree.
/// </summary>
internal delegate void ColumnItemAddedEventHandler(ColumnItemAddedEventArgs eventArgs);
