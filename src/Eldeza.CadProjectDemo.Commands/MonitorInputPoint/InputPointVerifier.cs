/*
 * Monitors input points for the project lifetime. On each monitored point it records whether the
 * computed point matches the raw point, and CanFixInputPoint returns that flag for the most recent
 * point only. The flag is false until the first point is monitored. The monitor always returns
 * false and an empty string, adding no tooltip text.
 */
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.InputPointMonitors;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.Extensions;

namespace Eldeza.CadProjectDemo.Commands.MonitorInputPoint
{
	[CadReactor]
	internal sealed class InputPointVerifier : IInputPointMonitor<IProjectLifetimeTag>, IInputPointVerifier
	{
		private bool _canFixInputPoint;

		public InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment,
			InputPointMonitorParameters inputPointMonitorParameters)
		{
			Guard.ThrowIf.Argument.IsNull(inputPointMonitorParameters,
				nameof(inputPointMonitorParameters));

			_canFixInputPoint = Equals(inputPointMonitorParameters.ComputedPoint, inputPointMonitorParameters.RawPoint);

			return new InputPointMonitorResult(false, string.Empty);
		}

		public bool CanFixInputPoint() => _canFixInputPoint;

		/// <summary>
		/// Points match only when each of the X, Y and Z differences passes IsZero, so small
		/// floating-point drift still counts as equal.
		/// </summary>
		private bool Equals(CadPoint3D first, CadPoint3D second) =>
			(first.X - second.X).IsZero() && (first.Y - second.Y).IsZero() && (first.Z - second.Z).IsZero();
	}
}
