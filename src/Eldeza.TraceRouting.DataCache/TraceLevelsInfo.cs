/*
 * Holds only the current level, stored as a family id.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TraceRouting.DataCache;

public sealed record TraceLevelsInfo(FamilyId CurrentLevel);
