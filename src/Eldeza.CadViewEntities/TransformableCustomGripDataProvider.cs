/*
 * Holds a grip and an optional transformed copy as an immutable provider: SetTransformation and
 * DropTransformation each return a new provider instead of changing this one. Only one
 * transformation can be applied at a time, so it must be dropped before another is set.
 */
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities
{
	/// <summary>
	/// Provides <see cref="ICustomGripData"/> that can be transformed and restored.
	/// </summary>
	internal sealed class TransformableCustomGripDataProvider
		: ITransformableCustomGripDataProvider
	{
		private readonly ICustomGripData _initialGrip;
		private readonly ICustomGripData _transformedGrip;

		public TransformableCustomGripDataProvider(ICustomGripData gripData)
		{
			Guard.ThrowIf.Argument.IsNull(gripData, nameof(gripData));

			_initialGrip = gripData;
		}

		private TransformableCustomGripDataProvider(ICustomGripData initialGrip,
			ICustomGripData transformedGrip)
		{
			_initialGrip = initialGrip;
			_transformedGrip = transformedGrip;
		}

		/// <summary>
		/// Before any transformation the transformed field is null, so the initial grip is
		/// returned.
		/// </summary>
		public ICustomGripData GetGripData() =>
			_transformedGrip ?? _initialGrip;

		public ITransformableCustomGripDataProvider SetTransformation(ITransformationService transformationService)
		{
			Guard.ThrowIf.Argument.IsNull(transformationService, nameof(transformationService));
			Guard.ThrowIf.Precondition.Failed(_transformedGrip == null, "Provider is already transformed");

			// The transform is applied to the initial grip, never to an earlier result, so
			// dropping it gives back the exact original.
			return new TransformableCustomGripDataProvider(_initialGrip,
				_initialGrip.Transform(transformationService));
		}

		public ITransformableCustomGripDataProvider DropTransformation()
		{
			Guard.ThrowIf.Precondition.Failed(_transformedGrip != null, "Provider wasn't transformed");

			return new TransformableCustomGripDataProvider(_initialGrip);
		}
	}
}
