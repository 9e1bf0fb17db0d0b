using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Immutable record pairing a trace product instance with a system id, compared by value.
/// </summary>
public sealed record InsertedTraceWithUnappliedParameters(IProductInstance Trace, RepositoryObjectId SystemId);
