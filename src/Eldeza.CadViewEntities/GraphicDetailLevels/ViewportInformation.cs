/*
 * Pairs a frustum culling result with a precision range; Default holds an empty instance set with
 * the maximum range.
 */
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using System.Collections.Generic;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
	public sealed record ViewportInformation(IFrustumCullingResult FrustumCullingResult, PrecisionRange Precision)
	{
		public static readonly ViewportInformation Default = new(
			new FrustumCullingResult(new HashSet<InstanceId>()),
			PrecisionRange.MaxRange);
	}
}
