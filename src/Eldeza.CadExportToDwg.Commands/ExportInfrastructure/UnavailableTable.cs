/*
 * Pairs a table name with why it was unavailable during export.
 */
using Eldeza.ModelsRepository.DataCache.Tables;

namespace Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

internal readonly record struct UnavailableTable(PlacedTableUnavailableReason Reason, string TableName);
