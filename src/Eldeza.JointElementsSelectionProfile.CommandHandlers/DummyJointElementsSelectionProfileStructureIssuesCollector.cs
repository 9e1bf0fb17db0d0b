using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Представляет сборщик замечаний, обнаруженных при построении профиля подбора соединительных элементов, который ничего не делает.
/// </summary>
internal sealed class DummyJointElementsSelectionProfileStructureIssuesCollector :
	IJointElementsSelectionProfileStructureIssuesCollector
{
	#region Construction and destruction

	/// <summary>
	/// The private constructor limits instances to the shared Instance, which can be reused freely
	/// because the collector holds no state.
	/// </summary>
	private DummyJointElementsSelectionProfileStructureIssuesCollector()
	{
	}

	#endregion

	#region IJointElementsSelectionProfileStructureIssuesCollector members

	/// <summary>
	/// Выполняет запись замечания о том, что объединены несколько коллекций правил подбора
	/// соединительных элементов для одного типа соединительных элементов.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, для которого обнаружены несколько упорядоченных
	/// коллекций правил подбора соединительных элементов.</param>
	/// <param name="matchersCount">Количество объединённых наборов правил подбора соединительных элементов
	/// для типа соединительных элементов <paramref name="elementType"/>.</param>
	public void MultipleMatchersForSameTypeWereMerged(SelectionProfileJointElementType elementType, int matchersCount)
	{
		// Do nothing.
	}

	/// <summary>
	/// Выполняет запись замечания о том, что номера правил подбора соединительных элементов не идут
	/// подряд для указанного типа соединительных элементов.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, для которого обнаружен пропуск в номерах
	/// правил подбора соединительных элементов.</param>
	public void RuleNumbersWereNotSequential(SelectionProfileJointElementType elementType)
	{
		// Do nothing.
	}

	#endregion

	#region Public constants

	/// <summary>
	/// Экземпляр <see cref="DummyJointElementsSelectionProfileStructureIssuesCollector"/>.
	/// </summary>
	public static readonly DummyJointElementsSelectionProfileStructureIssuesCollector Instance = new();

	#endregion
}
