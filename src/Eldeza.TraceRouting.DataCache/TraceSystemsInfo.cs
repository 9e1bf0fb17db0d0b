using Eldeza.ProductCategorization.Data;

namespace Eldeza.TraceRouting.DataCache;

/// <summary>
/// The systems a new trace may belong to, and the one it is given unless the user picks another.
/// </summary>
public sealed record TraceSystemsInfo(ProjectAndStandardProductCollection TraceSystems, CategorizedProduct CurrentTraceSystem);
