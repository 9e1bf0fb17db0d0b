namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantByMetricComparers;

/// <summary>
/// The value by which the variant selection window sorts route variants; each has its comparer.
/// </summary>
internal enum AutomaticTraceVariantMetric
{
    TraceLength,
    JointElementsCount,
    ReducersCount,
    RightAngleElbowsCount,
    NonRightAngleElbowsCount,
    CrossesCount
}
