/*
 * A disposable scope with no state; because its constructor is private, Instance is the only
 * object.
 */
namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

using Prisarix.Scaffolding;

internal sealed class RepresentationExportScope3D : Disposable
{
	private RepresentationExportScope3D()
	{
	}

	public static readonly RepresentationExportScope3D Instance = new();
}
