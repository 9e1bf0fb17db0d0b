using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;

[InterceptorProxyClass(typeof(IConcurrentGraphicSymbolDataCreator), typeof(InterceptorLoggingCustomizer))]
internal sealed partial class CallLoggerForConcurrentGraphicSymbolDataCreator
{
}
