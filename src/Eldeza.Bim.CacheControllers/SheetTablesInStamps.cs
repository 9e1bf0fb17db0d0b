/*
 * Pairs a sheet's ID with the IDs of the tables placed in its stamps.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.CacheControllers;

internal sealed record SheetTablesInStamps(ViewId SheetId, ConstantList<FamilyId> TableIds);
