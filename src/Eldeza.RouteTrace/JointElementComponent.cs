using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.RouteTrace;

/// <summary>
/// A joint element of a product, laid with its From side on the connection it joins, with the trace connection
/// point its To side is to meet and the length it takes along the joined trace. Written from its caller (Eldeza.ServerUtils's axial
/// joint element candidate provider); no file of the first commit holds it.
/// </summary>
/// <param name="JointElement">The element on the joined connection, on its centre axes.</param>
/// <param name="TraceConnectionPoint">The connection point of the trace the To side is to meet.</param>
/// <param name="AllowedLengthRange">The length the element takes along the joined trace.</param>
public readonly record struct JointElementComponent(
    AxialJointElement JointElement,
    ConnectionPointParameters TraceConnectionPoint,
    ProductAllowedLengthRange AllowedLengthRange);
