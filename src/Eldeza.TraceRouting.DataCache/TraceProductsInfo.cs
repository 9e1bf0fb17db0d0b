/*
 * Pairs the traces catalog with a read-only list of recent product ids.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TraceRouting.DataCache;

public sealed record TraceProductsInfo(TracesCatalog TracesCatalog, IReadOnlyList<ProductId> RecentProductIds);
