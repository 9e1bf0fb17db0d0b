/*
 * Creates a ViewRepresentationExporter tied to a lifetime and a CAD environment.
 */
using Eldeza.CadPlatform;
using Eldeza.Container;

namespace Eldeza.CadExportToDwg.Commands.ViewRepresentationExporter
{
	internal interface IConcurrentViewRepresentationExporterFactory
	{
		ViewRepresentationExporter Create(
			ILifetime lifetime,
			CadEnvironment cadEnvironment);
	}
}
