/*
 * Immutable settings: an optional standard group plus two boolean switches for table content.
 */
namespace Eldeza.TableView;


public sealed record TableViewContentControl(TableViewGroup? StandardGroup,
                                             bool ControlElementsFilteringByStandard,
                                             bool ControlElementsDuplication);
