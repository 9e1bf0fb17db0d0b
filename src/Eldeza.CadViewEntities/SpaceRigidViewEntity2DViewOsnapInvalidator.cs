using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.InputPointMonitors;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Reactors;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities
{
	/// <summary>
	/// Represents an input point monitor that invalidates view osnap cache.
	/// </summary>
	// ReSharper disable once TypeParameterCanBeVariant
	// ReSharper disable InconsistentNaming
	[CadReactor]
	public sealed class SpaceRigidViewEntity2DViewOsnapInvalidator : IInputPointMonitor<IProjectLifetimeTag>
	{
		/// <summary>
		/// Kept as a field because this monitor runs on every cursor move; each call only forwards
		/// the aperture entities to the manager.
		/// </summary>
		private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapManager _entity2DViewOsnapManager;

		/// <summary>
		/// Initialize a new instance of <see cref="SpaceRigidViewEntity2DViewOsnapInvalidator"/>.
		/// </summary>
		/// <param name="entity2DViewOsnapManager"><see cref="IConcurrentSpaceRigidViewEntity2DViewOsnapManager"/> instance.</param>
		/// <exception cref="ArgumentNullException"><paramref name="entity2DViewOsnapManager"/> is null.</exception>
		public SpaceRigidViewEntity2DViewOsnapInvalidator(IConcurrentSpaceRigidViewEntity2DViewOsnapManager entity2DViewOsnapManager)
		{
			Guard.ThrowIf.Argument. IsNull(entity2DViewOsnapManager, nameof(entity2DViewOsnapManager));
			_entity2DViewOsnapManager = entity2DViewOsnapManager;
		}

		/// <summary>
		/// Called on an input point occurs. Invalidates the view osnap cache of the aperture entities.
		/// Note: Method should return as fast as possible to minimize negative impact on input performance.
		/// </summary>
		/// <param name="cadEnvironment">The <see cref="CadEnvironment"/>.</param>
		/// <param name="inputPointMonitorParameters">The <see cref="InputPointMonitorParameters"/> instance.</param>
		/// <returns>The <see cref="InputPointMonitorResult"/> instance.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="inputPointMonitorParameters"/> is null.</exception>
		public InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, InputPointMonitorParameters inputPointMonitorParameters)
		{
			// Only the parameters are guarded; cadEnvironment is never read here, so it may be
			// null.
			Guard.ThrowIf.Argument.IsNull(inputPointMonitorParameters, nameof(inputPointMonitorParameters));

			var entities = inputPointMonitorParameters.ApertureEntities;
			// Every entity under the aperture is invalidated on each input point, so snap points
			// are rebuilt from the current state rather than a stale cache.
			_entity2DViewOsnapManager.Invalidate(entities);

			// Returning false for incompatibility and an empty message means the monitor never
			// blocks the running command or adds tooltip text.
			return new InputPointMonitorResult(false, string.Empty);
		}
	}
}
