using Eldeza.ModelsRepository.DataProvider;
namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///     Represents a description of a trace product, including its identifier and geometry.
/// </summary>
public sealed record TraceProductDescription(ProductId Id, TraceGeometry Geometry);
