using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using JetBrains.Annotations;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Represents a space filter by a 3D box.
/// </summary>
[PublicAPI]
[FacadeComparer(typeof(BoundingBoxSpaceFilterEqualityComparer))]
[PredefinedFamily("{C0198E55-6141-4e42-83DE-FBC8550582D8}", "SpaceFilter")]
public interface IBoundingBoxSpaceFilter : IViewDocumentFilter, IMultipleFamilyFacade
{
	/// <summary>
	/// Represents the value of the <see href="#sg_bounding_box">BoundingBox</see> attribute.
	/// </summary>
	[FamilyProperty("BoundingBox", "BoundingBox", "SpaceFilter", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
	BoundingBox3D BoundingBox { get; }

	/// <summary>
	/// Represents the value of the
	/// <see href="#sg_bounding_box_transformation">TransformationMatrix</see> attribute.
	/// </summary>
	[FamilyProperty("Transformation", "CoordinatesAndOrientation", "SpaceFilter", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
	TransformationMatrix Transformation { get; }
}
