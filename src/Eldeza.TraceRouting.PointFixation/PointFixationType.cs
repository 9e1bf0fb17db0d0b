namespace Eldeza.TraceRouting.PointFixation;

/// <summary>
/// The kinds of point fixation the manual routing offers; the routing settings store the chosen one.
/// Written from its callers (Eldeza.CadManualTraceRouting.Commands's settings and state restorer); no file of the first commit holds it.
/// </summary>
public enum PointFixationType
{
    /// <summary>
    /// Points are taken where the user gives them.
    /// </summary>
    Free,

    /// <summary>
    /// Points keep the route's elevation above the construction's base point.
    /// </summary>
    Elevation
}
