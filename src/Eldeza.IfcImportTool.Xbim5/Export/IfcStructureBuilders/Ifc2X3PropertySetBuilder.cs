/*
 * Creates IFC2x3 properties inside an xBIM model and appends them to one existing property set.
 * Each value is turned into an IfcValue through a converter schema. When an IFC type name is
 * given, the lookup is keyed by that name and the value's runtime type. Otherwise it is keyed by
 * the runtime type alone, falling back to IfcText. Single and list properties share this
 * conversion path.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.IfcImport.Primitives;
using Eldeza.IfcImportTool.Xbim5.PropertyConverters.ToIfcProperty;
using Eldeza.ModelsRepository.DataProvider;
using Xbim.Common;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.MeasureResource;
using Xbim.Ifc2x3.PropertyResource;

namespace Eldeza.IfcImportTool.Xbim5.Export.IfcStructureBuilders
{
    internal sealed class Ifc2X3PropertySetBuilder: IIfcPropertySetBuilder
    {
        #region Fields

        private readonly IModel _model;
        
        private readonly IfcPropertySet _propertySet;

        private readonly ToIfc2X3ValueConvertersSchema _valueConverters;
        
        #endregion
        
        #region Constructor

        public Ifc2X3PropertySetBuilder( IModel model, IfcPropertySet propertySet,
            ToIfc2X3ValueConvertersSchema valueConverters )
        {
            Guard.ThrowIf.Argument.IsNull( model, nameof( model ) );
            Guard.ThrowIf.Argument.IsNull( propertySet, nameof( propertySet ) );
            Guard.ThrowIf.Argument.IsNull( valueConverters, nameof( valueConverters ) );

            _model = model;
            _propertySet = propertySet;
            _valueConverters = valueConverters;
        }
        
        #endregion
        
        #region IIfcPropertyCollection

        public void AddSingleValueProperty( string name, object value, IfcTypeInfo ifcDataType )
        {
            Guard.ThrowIf.Argument.IsNull( name, nameof( name ) );
            Guard.ThrowIf.Argument.IsNull( value, nameof( value ) );

            // Conversion runs before the entity is created, so a type mismatch throws without
            // leaving an orphan property instance in the model.
            IfcValue nominalValue = Convert( name, value, ifcDataType );
                
            _propertySet.HasProperties.Add( _model.Instances.New<IfcPropertySingleValue>(
                property =>
                {
                    property.Name = name;
                    property.NominalValue = nominalValue;
                }));
        }

        public void AddListValueProperty( string name, IReadOnlyList<object> values )
        {
            Guard.ThrowIf.Argument.IsNull( name, nameof( name ) );
            Guard.ThrowIf.Argument.IsNull( values, nameof( values ) );

            // An empty list adds no property at all, rather than an IfcPropertyListValue with no
            // items.
            if( values.Count == 0 )
                return;

            // The method group binds to the one-argument Convert overload, so list items have
            // their IFC type inferred from their runtime types and never cause a mismatch
            // exception.
            var listValues = values.Select( Convert ).ToList();
            _propertySet.HasProperties.Add( _model.Instances.New<IfcPropertyListValue>(
                property =>
                {
                    property.Name = name;
                    property.ListValues.AddRange( listValues );
                }));
        }
        
        #endregion
        
        #region Private

        /// <summary>
        /// An empty or null type name falls through to inference. A named type with no converter
        /// for the value's runtime type throws, reporting the set name (or an empty string when the
        /// set is unnamed), the property name and the type name.
        /// </summary>
        private IfcValue Convert( string name, object value, IfcTypeInfo ifcDataType )
        {
            // если тип данных не указан, то определяем его по типу значения.
            if( String.IsNullOrEmpty( ifcDataType.Name ))
                return Convert( value );

            if( !_valueConverters.TryGetConverter( value.GetType(), ifcDataType.Name, out var converter ))
                throw new IfcExportDataTypeMismatchException( _propertySet.Name?.ToString() ?? String.Empty, name,ifcDataType.Name );
            
            return converter.Convert( value );
        }

        /// <summary>
        /// Values whose runtime type has no registered converter are stored as IfcText of their
        /// ToString() result instead of failing.
        /// </summary>
        private IfcValue Convert( object value )
        {
            if( !_valueConverters.TryGetConverter( value.GetType(),  out var converter ))
                return new IfcText( value.ToString() );
            
            return converter.Convert( value );
        }

        #endregion
    }
}
