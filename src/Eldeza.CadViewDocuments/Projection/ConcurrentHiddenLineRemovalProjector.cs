/*
 * Puts the hidden line removal service behind an interface, with one service instance per project
 * lifetime scope, and checks the scene for null before projecting.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.ValueObjects.Geometry.Projection;
using System.Numerics;
using System.Threading;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Обертывает сервис удаления невидимых линий
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal class ConcurrentHiddenLineRemovalProjector : IConcurrentHiddenLineRemovalProjector
{
    private readonly HiddenLineRemovalService _hiddenLineRemovalService = new HiddenLineRemovalService();

    /// <inheritdoc />
    public ProjectionResult Project(Scene scene, Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        Guard.ThrowIf.Argument.IsNull(scene);

        // The view direction is passed by reference, but it is this method's own copy, so the
        // caller's vector stays as it was passed.
        return _hiddenLineRemovalService.Project(scene, ref viewDirection, cancellationToken);
    }
}
