/*
 * Declares the trace description lookups forwarded by the logging wrapper: two Get methods that
 * return lists and two Try methods that report success through a bool.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.RouteTrace;

public interface IConcurrentTraceDescriptionProvider
{
	ConstantList<TraceInstanceDescription> GetTraceInstanceDescriptions(IReadOnlyProductInstance productInstance, IRepositoryReadAccess readAccess);
	ConstantList<TraceProductDescription> GetTraceProductDescriptions(IRepositoryReadAccess readAccess);
	/// <summary>
	/// Both Try methods follow the Try pattern: result may be null when false is returned, so read
	/// it only after a true.
	/// </summary>
	bool TryGetTraceInstanceDescription(IReadOnlyProductInstance productInstance, IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out TraceInstanceDescription result);
	bool TryGetTraceProductDescription(IReadOnlyProduct product, IRepositoryReadAccess readAccess, [MaybeNullWhen(false)] out TraceProductDescription result);
}
