using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadObjectInheritors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     Creates the temporary representations of trace variants.
/// </summary>
internal interface IConcurrentAutomaticTraceViewRepresentationCreator
{
	/// <summary>
	///     Creates the representation of a variant's drawing data and draws it once.
	/// </summary>
	IAutomaticTraceViewRepresentation CreateAndInvalidate(
		CadEnvironment cadEnvironment,
		AutomaticTraceDrawingData traceDrawingData,
		IEntityDatabaseProvider entityDatabaseProvider,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry);
}
