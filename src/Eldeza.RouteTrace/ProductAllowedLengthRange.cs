namespace Eldeza.RouteTrace;

/// <summary>
/// The length a joint element product takes along the trace it is joined to. Written from its caller (Eldeza.ServerUtils's axial
/// joint element candidate provider); no file of the first commit holds it.
/// </summary>
public enum ProductAllowedLengthRange
{
    /// <summary>
    /// The element takes no length of the trace: its From side lies on the connection point (an element of no trunk).
    /// </summary>
    AtConnectionPoint,

    /// <summary>
    /// The element's trunk runs along the trace from the connection point, cut into it across its axis (a transverse
    /// incut, as a tee's trunk).
    /// </summary>
    FromConnectionPointForTransverseInsertion
}
