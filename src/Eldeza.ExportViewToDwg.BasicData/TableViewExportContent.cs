using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.TableView;

namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// What a table view's table is composed from: the profile's table template and the rows
/// calculated for the view.
/// </summary>
public sealed record TableViewExportContent(TableTemplate Template, TableViewDocumentRows Rows);
