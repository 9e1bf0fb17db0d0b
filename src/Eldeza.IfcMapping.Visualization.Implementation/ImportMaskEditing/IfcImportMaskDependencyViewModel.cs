using System;
using System.Windows.Input;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.WPF.Controls;
using Eldeza.Windows.Input;

namespace Eldeza.IfcMapping.Visualization.Implementation.ImportMaskEditing
{
    /// <summary>
    /// Реализует <see cref="IDoubleClickCommandProvider"/> для отображения данных,
    /// связанных с <see cref="IfcMappingImportMaskDependency"/>.
    /// </summary>
    internal sealed class IfcImportMaskDependencyViewModel : IDoubleClickCommandProvider
    {
        private readonly IfcMappingImportMaskDependency _dependency;

        public IfcImportMaskDependencyViewModel(
                   IfcMappingImportMaskDependency dependency,
                   IfcMappingEldezaPropertyTypeInfo propertyType,
                   Action<IfcImportMaskDependencySubstring> insert)
        {
            Guard.ThrowIf.Argument.IsNull(dependency, nameof(dependency));
            Guard.ThrowIf.Argument.IsNull(propertyType, nameof(propertyType));
            Guard.ThrowIf.Argument.IsNull(insert, nameof(insert));

            _dependency = dependency;
            PropertyType = propertyType;

            // Can always run; it inserts a fresh substring for the same dependency on every call,
            // and double-click uses this same command.
            InsertCommand = new RelayCommand((_) => true, (_) => insert(new IfcImportMaskDependencySubstring(_dependency)));
        }

        /// <summary>
        /// Возвращает имя набора свойств.
        /// </summary>
        public string? IfcPropertySetName => _dependency.IfcPropertySetName;

        /// <summary>
        /// Возвращает имя свойства.
        /// </summary>
        public string IfcPropertyName => _dependency.IfcPropertyName;

        /// <summary>
        /// Возвращает тип источника.
        /// </summary>
        public IfcMappingEldezaPropertyTypeInfo PropertyType { get; }

        /// <summary>
        /// Возвращает команду вставки ссылки на зависимость.
        /// </summary>
        public ICommand InsertCommand { get; }

        /// <inheritdoc/>
        public ICommand DoubleClickCommand => InsertCommand;
    }
}
