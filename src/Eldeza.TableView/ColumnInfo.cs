/*
 * Immutable record describing one table-view column: its column family id, name, positive width
 * and display mode.
 */
using Eldeza.ModelsRepository.BasicData.TableView;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.TableView;

public sealed record ColumnInfo(InstanceId ColumnFamilyId, string Name, PositiveScalar Width, ColumnDisplayMode DisplayMode);
