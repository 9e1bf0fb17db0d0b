using Eldeza.AutomaticTraceRouting.BasicData;
using Eldeza.CadCommands;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadAutomaticTraceRouting.Commands.TraceVariantsPreviewSession;

/// <summary>
///     Creates the preview sessions of trace variants.
/// </summary>
internal interface IConcurrentAutomaticTracePreviewSessionCreator
{
	/// <summary>
	///     Creates a session that previews, in the given database, the variants whose drawing data was built.
	/// </summary>
	IAutomaticTracePreviewSession Create(
		CadCommandEnvironmentProvider commandEnvironmentProvider,
		ConstantList<AutomaticTraceDrawingDataBuildResult> traceDrawingDataBuildResults,
		CadDatabaseCookie database,
		IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry);
}
