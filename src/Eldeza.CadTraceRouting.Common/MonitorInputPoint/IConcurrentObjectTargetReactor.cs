using System.Collections.Immutable;
using Eldeza.CadPlatform;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadTraceRouting.Common.MonitorInputPoint;

/// <summary>
/// Keeps the object the cursor was last over while the user points, so a command can ask, after a
/// point is given, which product instance the point was taken on. Written from its callers (Eldeza.CadManualTraceRouting.Commands's
/// manual routing command and jig selector, Eldeza.CadAutomaticTraceRouting.Commands's terminal connections selector); no file of the
/// first commit holds it.
/// </summary>
public interface IConcurrentObjectTargetReactor
{
    /// <summary>
    /// The product instance under the cursor at the last input point since the last
    /// <see cref="Reset"/>; null when the cursor was over no product instance.
    /// </summary>
    ProductInstanceId? GetTarget(CadEnvironment cadEnvironment);

    /// <summary>
    /// Forgets the last target, so a target of an earlier pick is not reported for the next one.
    /// </summary>
    void Reset();

    /// <summary>
    /// Takes the entities under the cursor at an input point; the input point monitor calls it.
    /// </summary>
    void SetApertureEntities(ImmutableArray<ObjectId> apertureEntities);
}
