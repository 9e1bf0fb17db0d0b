/*
 * Adapts the base observable collection of wrappers to IfcMappingEldezaPropertyTypeInfo by filling
 * in its three hooks. Unwrapping reads the wrapper's Value, wrapping calls the supplied creator,
 * and a current-value update calls the supplied action. The editor passes its CreateWrapper and
 * UpdateSelectedValue methods as these delegates, so this class neither builds wrappers nor
 * touches the selection itself. Both delegates are required and are checked for null at
 * construction.
 */
using System;
using Prisarix.Common.Guard;

#nullable enable

namespace Eldeza.IfcMapping.Visualization.Implementation.Editors
{
    internal sealed class IfcMappingEldezaPropertyTypeInfoObservableCollection : Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors.ComboBoxObservableCollectionBase<global::Eldeza.IfcMapping.Visualization.IfcMappingEldezaPropertyTypeInfo, global::Eldeza.IfcMapping.Visualization.Implementation.Editors.IfcMappingEldezaPropertyTypeInfoWrapper>
    {
        /// <summary>
        /// Called for each info that needs a wrapper; its result is handed back to the base class
        /// unchanged.
        /// </summary>
        private readonly Func<IfcMappingEldezaPropertyTypeInfo, IfcMappingEldezaPropertyTypeInfoWrapper> _wrapperCreator;
        private readonly Action<IfcMappingEldezaPropertyTypeInfoWrapper> _updateCurrentValue;

        public IfcMappingEldezaPropertyTypeInfoObservableCollection(Func<IfcMappingEldezaPropertyTypeInfo, IfcMappingEldezaPropertyTypeInfoWrapper> wrapperCreator, Action<IfcMappingEldezaPropertyTypeInfoWrapper> updateCurrentValue)
        {
            Guard.ThrowIf.Argument.IsNull<global::System.Action<IfcMappingEldezaPropertyTypeInfoWrapper>>(updateCurrentValue, "updateCurrentValue");
            Guard.ThrowIf.Argument.IsNull<global::System.Func<IfcMappingEldezaPropertyTypeInfo, IfcMappingEldezaPropertyTypeInfoWrapper>>(wrapperCreator, "wrapperCreator");
            _wrapperCreator = wrapperCreator;
            _updateCurrentValue = updateCurrentValue;
        }

        protected override IfcMappingEldezaPropertyTypeInfo GetValue(IfcMappingEldezaPropertyTypeInfoWrapper wrapper)
        {
            // A null wrapper is rejected here with an argument exception instead of failing on the
            // Value read.
            Guard.ThrowIf.Argument.IsNull<Eldeza.IfcMapping.Visualization.Implementation.Editors.IfcMappingEldezaPropertyTypeInfoWrapper>(wrapper, "wrapper");
            return wrapper.Value;
        }

        protected override void UpdateCurrentValue(IfcMappingEldezaPropertyTypeInfoWrapper wrapper)
        {
            // The wrapper is passed on without a null check; the editor's callback accepts null
            // and assigns it to SelectedItem as given.
            _updateCurrentValue.Invoke(wrapper);
        }

        protected override IfcMappingEldezaPropertyTypeInfoWrapper CreateWrapper(IfcMappingEldezaPropertyTypeInfo wrapper)
        {
            // Guards the incoming info before it reaches the creator delegate.
            Guard.ThrowIf.Argument.IsNull<Eldeza.IfcMapping.Visualization.IfcMappingEldezaPropertyTypeInfo>(wrapper, "wrapper");
            return _wrapperCreator.Invoke(wrapper);
        }
    }
}
