namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsSorting;

/// <summary>
/// The direction in which the variant selection window sorts route variants.
/// </summary>
public enum SortingOrder
{
    ByAscending,
    ByDescending
}
