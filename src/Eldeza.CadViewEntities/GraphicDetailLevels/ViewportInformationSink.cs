/*
 * Passes precision and culling results written for one viewport to a shared collector's
 * UpdateInformationIfTracked, tagged with the key fixed at construction.
 */
using Eldeza.MeshDecimation;
using Prisarix.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels
{
	internal sealed class ViewportInformationSink<TKey> : IViewportInformationSink
		where TKey : notnull
	{
		private readonly TKey _key;
		private readonly IConcurrentViewportsInformationCollector<TKey> _collector;

		public ViewportInformationSink(
			TKey key,
			IConcurrentViewportsInformationCollector<TKey> collector)
		{
			Guard.ThrowIf.Argument.IsNull(key);
			Guard.ThrowIf.Argument.IsNull(collector);

			_key = key;
			_collector = collector;
		}

		public void Write(PrecisionRange precision, IFrustumCullingResult frustumCullingResult)
		{
			// Only the culling result is null-checked; the precision is passed on as given.
			Guard.ThrowIf.Argument.IsNull(frustumCullingResult);

			_collector.UpdateInformationIfTracked(
				_key,
				precision,
				frustumCullingResult);
		}
	}
}
