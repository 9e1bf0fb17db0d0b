/*
 * Holds one editable property-filter condition for a property page: the compared property, the
 * comparison operator, and a reference value that is either a constant or a formula. The
 * constructor splits the incoming TypedObject, keeping its value in a mutable field and its type
 * in the fixed PropertyType, and it works out the operator choices once. Editable properties raise
 * PropertyChanged through one helper. The visibility flags are computed on each read: NotSpecified
 * hides both value rows, Constant shows only ReferenceValue, and Formula shows only
 * ReferenceValueFormula. ToPropertyFilterCondition packs the current state back into an
 * EditorPropertyFilterCondition.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.CustomDescription;
using Eldeza.ValueObjectsComparison;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Eldeza.ExpressionEditor.Visualization
{
    /// <summary>
    /// Условие выбора по свойствам
    /// </summary>
    public sealed class PropertyFilterConditionItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the editable properties; each setter below writes one of them and
        /// then raises PropertyChanged.
        /// </summary>
        private ComparisonOperator _comparisonOperator;
        private ReferenceValueType _referenceValueType;
        private object _referenceValue;
        private ReferenceValueFormulaOfTreeItem _referenceValueFormula;
        /// <summary>
        /// Starts as RangeValues.Empty and can be replaced only through the internal init accessor,
        /// which refuses null, so RangeValidValues is never null.
        /// </summary>
        private readonly RangeValues _rangeValidValues = RangeValues.Empty;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PropertyFilterConditionItem(ExpressionConditionId conditionId, ReferenceValueType referenceValueType, TypedObject referenceValue, ComparisonOperator comparisonOperator, DataValueFieldId propertyId, IConcurrentValueObjectsComparatorsProvider comparatorsProvider, ReferenceValueFormulaOfTreeItem referenceValueFormula)
        {
            // The four reference arguments are refused when null; conditionId, referenceValueType
            // and comparisonOperator are not checked here.
            Guard.ThrowIf.Argument.IsNull(referenceValueFormula);
            Guard.ThrowIf.Argument.IsNull(comparatorsProvider);
            Guard.ThrowIf.Argument.IsNull(propertyId);
            Guard.ThrowIf.Argument.IsNull(referenceValue);

            _referenceValueType = referenceValueType;
            // The TypedObject is split in two: its value becomes the editable ReferenceValue, and
            // its type becomes PropertyType, which never changes afterwards. The ReferenceValue
            // setter does not check the type of a new value; the property page learns the expected
            // type through PropertyType.
            _referenceValue = referenceValue.Value;
            PropertyType = referenceValue.Type;
            _comparisonOperator = comparisonOperator;
            PropertyId = propertyId;
            ConditionId = conditionId;
            _referenceValueFormula = referenceValueFormula;

            // The operator list is fixed at construction from the comparator for PropertyType.
            // When no comparator exists, only ComparisonOperator.NotSpecified is offered, so the type and
            // value rows stay hidden in the property page.
            SupportedComparisonOperators = comparatorsProvider.TryGetComparator(PropertyType, out var comparator)
                                               ? new(comparator.SupportedOperators.ToList(o => (object)o), false)
                                               : new([ComparisonOperator.NotSpecified], false);
        }

        /// <summary>
        /// ID условия
        /// </summary>
        public ExpressionConditionId ConditionId { get; }

        /// <summary>
        /// ID свойства
        /// </summary>
        public DataValueFieldId PropertyId { get; }

        /// <summary>
        /// Оператор сравнения из перечисления
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Strings.ComparisonOperator), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.TableViewFilterByProperty), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.ComparisonOperatorDescription), typeof(Strings))]
        [RangeValuesFromItemPropertyInPropertyPage(nameof(SupportedComparisonOperators))]
        public ComparisonOperator ComparisonOperator
        {
            // Changing the operator can flip all three visibility flags. For example, going from
            // NotSpecified to another operator while the type is Constant turns on
            // ReferenceValueTypeVisibility and ReferenceValueVisibility. Only the name
            // ComparisonOperator is raised, not the names of those flags.
            get => _comparisonOperator;
            set
            {
                _comparisonOperator = value;
                // The event is raised on every assignment, even one that stores the value already
                // held.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Тип сравнения
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Strings.ReferenceValueType), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.TableViewFilterByProperty), typeof(Strings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(ReferenceValueTypeVisibility))]
        public ReferenceValueType ReferenceValueType
        {
            get => _referenceValueType;
            set
            {
                // Switching the type only changes which value row is visible; the other stored
                // value is kept and is still packed by ToPropertyFilterCondition.
                _referenceValueType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Значение для сравнения
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Strings.ReferenceValue), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.TableViewFilterByProperty), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.ReferenceValueDescription), typeof(Strings))]
        [SpecifiedTypeFromItemPropertyInPropertyPage(nameof(PropertyType))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(ReferenceValueVisibility))]
        [RangeValuesFromItemPropertyInPropertyPage(nameof(RangeValidValues))]
        public object ReferenceValue
        {
            get => _referenceValue;
            set
            {
                // Null is refused before the field changes or any event is raised.
                Guard.ThrowIf.Argument.IsNull(value);

                _referenceValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Формула
        /// </summary>
        [NameFromResourceInPropertyPage(nameof(Strings.ReferenceValue), typeof(Strings))]
        [CategoryFromResourceInPropertyPage(nameof(Strings.TableViewFilterByProperty), typeof(Strings))]
        [ClarificationFromResourceInPropertyPage(nameof(Strings.ReferenceValueDescription), typeof(Strings))]
        [VisibilityFromItemPropertyInPropertyPage(nameof(ReferenceValueFormulaVisibility))]
        public ReferenceValueFormulaOfTreeItem ReferenceValueFormula
        {
            get => _referenceValueFormula;
            set
            {
                // As with ReferenceValue, a null formula is refused before any state changes, so
                // ToPropertyFilterCondition can always read ReferenceValueFormula.Formula.
                Guard.ThrowIf.Argument.IsNull(value);

                _referenceValueFormula = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Тип значения для сравнения
        /// </summary>
        public Type PropertyType { get; }

        /// <summary>
        /// Допустимые значения
        /// </summary>
        public RangeValues RangeValidValues { get => _rangeValidValues; internal init { Guard.ThrowIf.Argument.IsNull(value); _rangeValidValues = value; } }

        /// <summary>
        /// Допустимые операторы сравнений
        /// </summary>
        public RangeValues SupportedComparisonOperators { get; }

        /// <summary>
        /// Флаг видимости <see cref="ReferenceValueType"/> в таблице свойств
        /// </summary>
        public bool ReferenceValueTypeVisibility => ComparisonOperator != ComparisonOperator.NotSpecified;

        /// <summary>
        /// Флаг видимости <see cref="ReferenceValue"/> в таблице свойств
        /// </summary>
        public bool ReferenceValueVisibility => ComparisonOperator != ComparisonOperator.NotSpecified && ReferenceValueType == ReferenceValueType.Constant;

        /// <summary>
        /// Флаг видимости <see cref="ReferenceValueFormula"/> в таблице свойств
        /// </summary>
        public bool ReferenceValueFormulaVisibility => ComparisonOperator != ComparisonOperator.NotSpecified && ReferenceValueType == ReferenceValueType.Formula;

        /// <summary>
        /// Преобразовать в условие с варьируемой конфигурацией выбора по свойствам
        /// </summary>
        public EditorPropertyFilterCondition ToPropertyFilterCondition()
        {
            // Both the constant, rewrapped with the fixed PropertyType, and the formula are passed
            // whatever ReferenceValueType is; only the Formula part of ReferenceValueFormula is
            // kept, and its tree item is dropped.
            return new EditorPropertyFilterCondition(ConditionId, PropertyId,
                new ReferenceValue(ReferenceValueType, new TypedObject(ReferenceValue, PropertyType), ReferenceValueFormula.Formula),
                ComparisonOperator);
        }

        /// <summary>
        /// Событие изменения свойства
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            // CallerMemberName fills in the name of the calling property, for example
            // "ReferenceValue" from that setter; with no subscribers, the null-conditional call
            // does nothing.
            PropertyChanged?.Invoke(this, new(propertyName));
        }
    }
}
