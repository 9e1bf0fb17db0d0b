/*
 * Undoable edit that sets one property through its IPropertyDescription. Do writes the new value
 * and Undo writes the old one back; both values are captured at construction.
 */
using Eldeza.IfcMapping.Visualization.EditHistory;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.IfcMapping.Visualization.Implementation.EditHistory.Operations
{
    /// <summary>
    /// Операция изменения свойства в фасаде
    /// </summary>
    internal sealed class ChangePropertyOperation : IEditOperation
    {
        private readonly IPropertyDescription _propertyDescription;
        private readonly object? _oldValue;
        private readonly object? _newValue;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ChangePropertyOperation(IPropertyDescription propertyDescription, object? oldValue, object? newValue)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

            _propertyDescription = propertyDescription;
            _oldValue = oldValue;
            // Either value may be null, and null is passed to SetValue unchanged.
            _newValue = newValue;
        }

        /// <summary>
        /// Выполнить операцию
        /// </summary>
        public void Do()
        {
            _propertyDescription.SetValue(_newValue);
        }

        /// <summary>
        /// Отменить операцию
        /// </summary>
        public void Undo()
        {
            // Undo does not read the current value. It restores the value captured at construction
            // even if the property was changed by other means since then.
            _propertyDescription.SetValue(_oldValue);
        }
    }
}
