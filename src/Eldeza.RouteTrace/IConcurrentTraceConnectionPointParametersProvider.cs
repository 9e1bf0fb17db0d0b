/*
 * Declares the lookup of trace connection point parameters for a product instance and a target
 * position.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.RouteTrace;

public interface IConcurrentTraceConnectionPointParametersProvider
{
	/// <summary>
	/// MaybeNullWhen(false) tells callers that result may be null when false is returned, so they
	/// should check the bool first.
	/// </summary>
	bool TryGetConnectionPointForProductInstance(IRepositoryReadAccess readAccess, ProductInstanceId productInstanceId, Position3D targetPosition, [MaybeNullWhen(false)] out Eldeza.ModelsRepository.BasicData.TraceConnectionPointParameters result);
}
