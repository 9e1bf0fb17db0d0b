/*
 * Integer tag returned by EnqueueTableViewForRebuild and carried back in the rebuild result.
 */
namespace Eldeza.TableView.DataVisualisation;

internal readonly record struct TableViewRebuildTag(int Value);
