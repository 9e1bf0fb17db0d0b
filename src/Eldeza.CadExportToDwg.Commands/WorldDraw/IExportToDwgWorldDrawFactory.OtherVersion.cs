/*
 * Creates the IGiWorldDraw for a top instance id, with problems routed to the given report
 * collector.
 */
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	internal interface IExportToDwgWorldDrawFactory
	{
		IGiWorldDraw Create(
			InstanceId topInstanceId,
			IExportToDwgReportCollector reportCollector);
	}
}
