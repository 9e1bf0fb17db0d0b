/*
 * Work totals: build checks, builds not needed, builds, unchanged builds and errors.
 */
namespace Eldeza.Pipeline.Diagnostics;

public readonly record struct PipelineWorkTotals(long NeedToBuildCheckCount, long BuildNotNeededCount, long BuildCount, long UnchangedBuildCount, long ErrorCount);
