// Stand-in for Xbim.Ifc4.DateTimeResource (Xbim toolkit, not served): the defined value types (IfcLabel,
// IfcLengthMeasure, ...) the IFC helper (Eldeza.IfcImportTool.Xbim5) calls; Value holds the STEP primitive.

using System;
using System.Globalization;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;
using Xbim.Ifc4.MeasureResource;

namespace Xbim.Ifc4.DateTimeResource
{
    public readonly struct IfcDate : IfcSimpleValue, IExpressValueType
    {
        private readonly string _value;

        public IfcDate(string value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcDate(string value) => new(value);

        /// <summary>The date part as yyyy-MM-dd.</summary>
        public static implicit operator IfcDate(DateTime value) => new(value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

        public static implicit operator string(IfcDate value) => value._value;

        public override string ToString() => _value ?? string.Empty;
    }

    public readonly struct IfcDateTime : IfcSimpleValue, IExpressValueType
    {
        private readonly string _value;

        public IfcDateTime(string value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcDateTime(string value) => new(value);

        /// <summary>The date and time as yyyy-MM-ddTHH:mm:ss.</summary>
        public static implicit operator IfcDateTime(DateTime value) => new(value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));

        public static implicit operator string(IfcDateTime value) => value._value;

        public override string ToString() => _value ?? string.Empty;
    }
}
