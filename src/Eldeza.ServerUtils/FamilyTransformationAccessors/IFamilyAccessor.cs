namespace Eldeza.ServerUtils.FamilyTransformationAccessors;

/// <summary>
/// Базовый интерфейс аксессоров для работы с местоположением семейств.
/// </summary>
interface IFamilyAccessor
{
	/// <summary>
	/// Базовый тип семейства, при необходимости работы с которым используется объект.
	/// </summary>
	Type BaseSupportingFamilyType { get; }
}
