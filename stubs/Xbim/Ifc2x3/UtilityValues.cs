// Stand-in for Xbim.Ifc2x3.UtilityResource (Xbim toolkit, not served): the defined value types (IfcLabel,
// IfcLengthMeasure, ...) the IFC helper (Eldeza.IfcImportTool.Xbim5) calls; Value holds the STEP primitive.

using System;
using System.Globalization;
using Xbim.Common;

namespace Xbim.Ifc2x3.UtilityResource
{
    public readonly struct IfcGloballyUniqueId : IExpressValueType
    {
        private readonly string _value;

        public IfcGloballyUniqueId(string value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcGloballyUniqueId(string value) => new(value);

        public static implicit operator string(IfcGloballyUniqueId value) => value._value;

        public override string ToString() => _value ?? string.Empty;
    }
}
