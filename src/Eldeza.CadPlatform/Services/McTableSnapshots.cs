/*
 * Null-checks its arguments and forwards table snapshot capture and restore to McTableSnapshotter,
 * passing along the CadEnvironment given at construction. Capture returns an McTableSnapshot of a
 * source table, which Apply later writes onto a target table. Because this is a ref struct, it can
 * live only on the stack and cannot be stored in class fields or captured by lambdas.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Objects.Primitives.Table;

namespace Eldeza.CadPlatform.Services;

[SkipLocalsInit]
[StructLayout(LayoutKind.Auto)]
public readonly ref struct McTableSnapshots
{
	private readonly CadEnvironment _cadEnvironment;

	public McTableSnapshots(CadEnvironment cadEnvironment)
	{
		// An uninitialized CadEnvironment is rejected here. Note that default(McTableSnapshots)
		// skips this constructor.
		Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		_cadEnvironment = cadEnvironment;
	}

	public McTableSnapshot Capture(CadDatabaseCookie database, IMcTable source)
	{
		Guard.ThrowIf.Argument.IsNull(database, nameof(database));
		Guard.ThrowIf.Argument.IsNull(source, nameof(source));

		return McTableSnapshotter.Capture(_cadEnvironment, database, source);
	}

	public void Apply(CadDatabaseCookie database, IMcTable target, McTableSnapshot snapshot)
	{
		Guard.ThrowIf.Argument.IsNull(database, nameof(database));
		Guard.ThrowIf.Argument.IsNull(target, nameof(target));
		Guard.ThrowIf.Argument.IsNull(snapshot, nameof(snapshot));

		McTableSnapshotter.Apply(_cadEnvironment, database, target, snapshot);
	}
}
