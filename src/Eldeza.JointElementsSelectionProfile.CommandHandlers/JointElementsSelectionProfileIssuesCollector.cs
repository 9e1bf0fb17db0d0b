using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.CommandHandlers;

/// <summary>
/// Представляет сборщик замечаний, обнаруженных при построении профиля подбора соединительных элементов.
/// </summary>
internal sealed class JointElementsSelectionProfileIssuesCollector :
		IJointElementsSelectionProfileStructureIssuesCollector, IJointElementsSelectionProfileSimplificationIssuesCollector
{
	#region Private fields

	private readonly JointElementTypeNames _typeNames;
	/// <summary>
	/// Warnings are kept in the order they are reported; duplicate warnings are all kept.
	/// </summary>
	private readonly List<string> _messages;

	#endregion

	#region Construction and destruction

	/// <summary>
	/// Выполняет инициализацию <see cref="JointElementsSelectionProfileIssuesCollector"/>.
	/// </summary>
	public JointElementsSelectionProfileIssuesCollector(JointElementTypeNames typeNames)
	{
		Guard.ThrowIf.Argument.IsNull(typeNames, nameof(typeNames));
		_typeNames = typeNames;
		_messages = new List<string>();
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
		// An uninitialised element type is rejected before a name lookup is attempted with it.
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));

		// Types outside the known list get the fallback name given to the names object, not an
		// exception.
		string typeName = _typeNames.GetTypeName(elementType);
		_messages.Add(Resources.Strings.MultipleMatchersForSameTypeWereMerged(typeName, matchersCount));
	}

	/// <summary>
	/// Выполняет запись замечания о том, что номера правил подбора соединительных элементов не идут
	/// подряд для указанного типа соединительных элементов.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, для которого обнаружен пропуск в номерах
	/// правил подбора соединительных элементов.</param>
	public void RuleNumbersWereNotSequential(SelectionProfileJointElementType elementType)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));

		string typeName = _typeNames.GetTypeName(elementType);
		_messages.Add(Resources.Strings.RuleNumbersWereNotSequential(typeName));
	}

	#endregion

	#region IJointElementsSelectionProfileSimplificationIssuesCollector members

	/// <summary>
	/// Выполняет запись замечания о том, что были скрыты настройки подбора соединительных элементов,
	/// для которых не определён тип соединительных элементов.
	/// </summary>
	public void MatcherForUnknownElementTypeWasHidden()
	{
		// Carries no type name, because the hidden matcher has no known element type to name.
		_messages.Add(Resources.Strings.MatcherForUnknownElementTypeWasHidden);
	}

	/// <summary>
	/// Выполняет запись замечания о том, что в правило подбора соединительных элементов включены несколько
	/// фильтров подбора для отображения при редактировании профиля подбора соединительных элементов.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, определяющий правило подбора.</param>
	/// <param name="ruleNumber">Номер обрабатываемого правила подбора соединительных элементов.</param>
	/// <param name="productFiltersCount">Количество фильтров подбора, включённых в правила подбора.</param>
	public void MultipleProductFiltersWereMergedForDisplay(
		SelectionProfileJointElementType elementType, int ruleNumber, int productFiltersCount)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));

		string typeName = _typeNames.GetTypeName(elementType);
		_messages.Add(Resources.Strings.MultipleProductFiltersWereMergedForDisplay(
			typeName, ruleNumber, productFiltersCount));
	}

	/// <summary>
	/// Выполняет запись замечания о том, что в правило подбора соединительных элементов включены фильтры подбора
	/// диапазонов размеров с конфликтующими значениями границ.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, определяющий правило подбора.</param>
	/// <param name="ruleNumber">Номер обрабатываемого правила подбора соединительных элементов.</param>
	public void ConflictingSizeFiltersWereReducedToStrictest(SelectionProfileJointElementType elementType, int ruleNumber)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));

		string typeName = _typeNames.GetTypeName(elementType);
		_messages.Add(Resources.Strings.ConflictingSizeFiltersWereReducedToStrictest(
			typeName, ruleNumber));
	}

	/// <summary>
	/// Выполняет запись замечания о том, что в правило подбора соединительных элементов отсутствует
	/// условие подбора по серии соединительных элементов.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, определяющий правило подбора.</param>
	/// <param name="ruleNumber">Номер обрабатываемого правила подбора соединительных элементов.</param>
	public void SeriesMatchingConditionWasMissing(SelectionProfileJointElementType elementType, int ruleNumber)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));

		string typeName = _typeNames.GetTypeName(elementType);
		_messages.Add(Resources.Strings.SeriesMatchingConditionWasMissing(
			typeName, ruleNumber));
	}

	/// <summary>
	/// Выполняет запись замечания о том, что в правиле подбора соединительных элементов
	/// указан номер мастер-продукта, но заданы неподдерживаемые условия подбора мастер-продукта.
	/// </summary>
	/// <param name="elementType">Тип соединительных элементов, определяющий правило подбора.</param>
	/// <param name="ruleNumber">Номер обрабатываемого правила подбора соединительных элементов.</param>
	public void UnsupportedMasterProductMatchingConditionsWereHidden(
		SelectionProfileJointElementType elementType, int ruleNumber)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(elementType.IsValid, nameof(elementType));

		string typeName = _typeNames.GetTypeName(elementType);
		_messages.Add(Resources.Strings.UnsupportedMasterProductMatchingConditionsWereHidden(
			typeName, ruleNumber));
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Создаёт объект, представляющий замечания, обнаруженные при построении профиля подбора соединительных элементов.
	/// </summary>
	/// <returns>Объект, представляющий замечания, обнаруженные при построении профиля подбора
	/// соединительных элементов.</returns>
	public JointElementsSelectionProfileIssues Collect()
	{
		// Takes a snapshot, so warnings reported after this call are not in the returned issues.
		// With no warnings it returns an empty list.
		return new JointElementsSelectionProfileIssues(_messages.ToConstantList());
	}

	#endregion
}
