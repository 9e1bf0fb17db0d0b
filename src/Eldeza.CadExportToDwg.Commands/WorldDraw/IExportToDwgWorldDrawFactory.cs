/*
 * Declares the creation of a world draw for the instance tree under a top instance, with a
 * collector that gathers export report entries. It is wrapped by the call-logging proxy.
 */
using Eldeza.Interceptors;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

[Prisarix.Common.CodeConventions.Attributes.InterceptorProxy]
internal interface IExportToDwgWorldDrawFactory
{
	IGiWorldDraw Create(InstanceId topInstanceId, IExportToDwgReportCollector reportCollector);
}
