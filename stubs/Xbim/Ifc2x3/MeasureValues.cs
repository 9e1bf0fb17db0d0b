// Stand-in for Xbim.Ifc2x3.MeasureResource (Xbim toolkit, not served): the defined value types (IfcLabel,
// IfcLengthMeasure, ...) the IFC helper (Eldeza.IfcImportTool.Xbim5) calls; Value holds the STEP primitive.

using System;
using System.Globalization;
using Xbim.Common;
using Xbim.Ifc2x3.PresentationResource;

namespace Xbim.Ifc2x3.MeasureResource
{
    /// <summary>
    /// None of these structs declare Equals, GetHashCode or equality operators, so Equals falls
    /// back to ValueType's field comparison; Xbim's defined types declare their own equality
    /// members.
    /// </summary>
    public readonly struct IfcLabel : IfcSimpleValue, IExpressValueType
    {
        private readonly string _value;

        public IfcLabel(string value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcLabel(string value) => new(value);

        public static implicit operator string(IfcLabel value) => value._value;

        public override string ToString() => _value ?? string.Empty;
    }

    public readonly struct IfcText : IfcSimpleValue, IExpressValueType
    {
        private readonly string _value;

        public IfcText(string value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcText(string value) => new(value);

        public static implicit operator string(IfcText value) => value._value;

        public override string ToString() => _value ?? string.Empty;
    }

    public readonly struct IfcIdentifier : IfcSimpleValue, IExpressValueType
    {
        private readonly string _value;

        public IfcIdentifier(string value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcIdentifier(string value) => new(value);

        public static implicit operator string(IfcIdentifier value) => value._value;

        public override string ToString() => _value ?? string.Empty;
    }

    public readonly struct IfcReal : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcReal(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcReal(double value) => new(value);

        public static implicit operator double(IfcReal value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcInteger : IfcSimpleValue, IExpressValueType
    {
        private readonly long _value;

        public IfcInteger(long value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcInteger(long value) => new(value);

        public static implicit operator long(IfcInteger value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcBoolean : IfcSimpleValue, IExpressValueType
    {
        private readonly bool _value;

        public IfcBoolean(bool value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcBoolean(bool value) => new(value);

        public static implicit operator bool(IfcBoolean value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcLengthMeasure : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcLengthMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcLengthMeasure(double value) => new(value);

        public static implicit operator double(IfcLengthMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcPositiveLengthMeasure : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcPositiveLengthMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcPositiveLengthMeasure(double value) => new(value);

        public static implicit operator double(IfcPositiveLengthMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcAreaMeasure : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcAreaMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcAreaMeasure(double value) => new(value);

        public static implicit operator double(IfcAreaMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcVolumeMeasure : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcVolumeMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcVolumeMeasure(double value) => new(value);

        public static implicit operator double(IfcVolumeMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcMassMeasure : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcMassMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcMassMeasure(double value) => new(value);

        public static implicit operator double(IfcMassMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcThermodynamicTemperatureMeasure : IfcMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcThermodynamicTemperatureMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcThermodynamicTemperatureMeasure(double value) => new(value);

        public static implicit operator double(IfcThermodynamicTemperatureMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcNormalisedRatioMeasure : IfcMeasureValue, IfcColourOrFactor, IExpressValueType
    {
        private readonly double _value;

        public IfcNormalisedRatioMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcNormalisedRatioMeasure(double value) => new(value);

        public static implicit operator double(IfcNormalisedRatioMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcPressureMeasure : IfcDerivedMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcPressureMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcPressureMeasure(double value) => new(value);

        public static implicit operator double(IfcPressureMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcLinearVelocityMeasure : IfcDerivedMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcLinearVelocityMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcLinearVelocityMeasure(double value) => new(value);

        public static implicit operator double(IfcLinearVelocityMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }

    public readonly struct IfcVolumetricFlowRateMeasure : IfcDerivedMeasureValue, IExpressValueType
    {
        private readonly double _value;

        public IfcVolumetricFlowRateMeasure(double value)
        {
            _value = value;
        }

        public object? Value => _value;

        public static implicit operator IfcVolumetricFlowRateMeasure(double value) => new(value);

        public static implicit operator double(IfcVolumetricFlowRateMeasure value) => value._value;

        public override string ToString() => Convert.ToString(_value, CultureInfo.InvariantCulture) ?? string.Empty;
    }
}
