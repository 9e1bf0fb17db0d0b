using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ObjectsClassification;
using JetBrains.Annotations;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
///  Represents a specific <see href="">
///  instance of the system family that describes the classification and discipline for an object</see>.
/// </summary>
[PublicAPI]
[FacadeComparer(typeof(ClassificationEqualityComparer))]
[PredefinedFamily("{2DA9FC67-C64A-471a-B65C-FE7AA62E3D98}", "Classification")]
public interface IClassification : IProductFilter, ISingleFamilyFacade
{
	/// <summary>
	/// Represents the value of the
	/// <see href="">classificationClassificationGuid</see> attribute.
	/// </summary>
	[FamilyProperty("Classification", "Classification", "Classification", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
	Classification Classification { get; }

	/// <summary>
	/// Represents the value of the
	/// <see href="">classificationDisciplineGuid</see> attribute.
	/// </summary>
	[FamilyProperty("Discipline", "Discipline", "Classification", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
	Discipline Discipline { get; }
}
