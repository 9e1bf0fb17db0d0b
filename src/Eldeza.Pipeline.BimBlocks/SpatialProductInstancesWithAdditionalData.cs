/*
 * Keeps a bounding-volume hierarchy of product instance ids next to a dictionary holding each id's
 * data. Spatial queries by box or point yield ids whose data can then be looked up. Writes go to
 * both structures, and the hierarchy receives the bounding box that the data reports. The
 * constructor fills the dictionary as a side effect of the hierarchy enumerating the input
 * sequence.
 */
#nullable enable
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry.BVH;

namespace Eldeza.Pipeline.BimBlocks;

internal readonly struct SpatialProductInstancesWithAdditionalData<TData> where TData : IBoundingBoxProvider, IEquatable<TData>
{
	private readonly Bvh<ProductInstanceId> _bvh;

	private readonly Dictionary<ProductInstanceId, TData> _data;

	internal SpatialProductInstancesWithAdditionalData(IEnumerable<(ProductInstanceId ProductInstanceId, TData Data)> bvhValuesWithData, Meter intersectionTolerance)
	{
		_data = new Dictionary<ProductInstanceId, TData>();

		Guard.ThrowIf.Argument.IsNull(bvhValuesWithData);

		// The dictionary is filled only while the Bvh constructor enumerates this lazy sequence,
		// which is why _data is created before this call. A duplicate id in the input makes
		// Dictionary.Add throw.
		_bvh = new Bvh<ProductInstanceId>(EnumerateBvhValuesAndFillData(bvhValuesWithData, _data), intersectionTolerance);	
	}

	internal Dictionary<ProductInstanceId, TData>.KeyCollection Ids => _data.Keys;

	internal bool AddOrUpdate(ProductInstanceId productInstanceId, TData data)
	{
		Guard.ThrowIf.Argument.IsNull(data);

		// Небольшая оптимизация, если в наборе вставки оказались данные, равные тем, что в наборе уже {см. if}
		if (_data.TryGetValue(productInstanceId, out var containedData) && containedData.Equals(data))
		{
			return false;
		}

		// An unchanged entry has already returned false, leaving the hierarchy untouched.
		// Otherwise the hierarchy is updated before the stored data.
		_bvh.AddOrUpdate(productInstanceId, data.BoundingBox());

		_data[productInstanceId] = data;

		return true;
	}

	internal bool Remove(ProductInstanceId productInstanceId)
	{
		var removeFromBvh = _bvh.Remove(productInstanceId);
		var removeFromData = _data.Remove(productInstanceId);

		// Both removals run before the check, so the id leaves each structure that held it. The
		// guard compares whether both reported the same outcome.
		Guard.ThrowIf.Invariant.Failed(removeFromBvh == removeFromData, "removeFromBvh != removeFromData");

		return removeFromBvh;
	}

	internal bool Contains(ProductInstanceId productInstanceId)
	{
		return _data.ContainsKey(productInstanceId);
	}

	internal TData GetData(ProductInstanceId productInstanceId)
	{
		return _data[productInstanceId];
	}

	internal bool TryGetData(ProductInstanceId productInstanceId, [MaybeNullWhen(false)] out TData data)
	{
		return _data.TryGetValue(productInstanceId, out data);
	}

	internal void Traverse<TContext>(in BoundingBox3D boundingBox, Action<ProductInstanceId, TContext> action, [DisallowNull] TContext ctx)
	{
		Guard.ThrowIf.Argument.IsNull(ctx);
		Guard.ThrowIf.Argument.IsNull(action);

		// The context is passed through to every action call for ids whose boxes the hierarchy
		// finds for this query.
		_bvh.Traverse(in boundingBox, action, ctx);
	}

	internal void Traverse<TContext>(in Position3D position, Action<ProductInstanceId, TContext> action, [DisallowNull] TContext ctx)
	{
		Guard.ThrowIf.Argument.IsNull(ctx);
		Guard.ThrowIf.Argument.IsNull(action);

		_bvh.Traverse(in position, action, ctx);
	}

	private static IEnumerable<BvhValue<ProductInstanceId>> EnumerateBvhValuesAndFillData(IEnumerable<(ProductInstanceId productInstanceId, TData Data)> bvhValues, Dictionary<ProductInstanceId, TData> dataToFill)
	{
		foreach (var (productInstanceId, data) in bvhValues)
		{
			dataToFill.Add(productInstanceId, data);

			yield return new BvhValue<ProductInstanceId>(productInstanceId, data.BoundingBox());
		}
	}
}
