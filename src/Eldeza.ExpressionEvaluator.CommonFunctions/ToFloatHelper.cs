using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using System;

namespace Eldeza.ExpressionEvaluator.CommonFunctions;

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForMeter : ICustomFunction<Meter, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("mm, m");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="meter">Метры.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Meter meter, string dimension)
    {
        // The dimension must name a supported unit, either "mm" or "m". Any other text throws
        // instead of returning a default.
        ThrowIf.Argument.IsNull(dimension);

        // The same text is listed in the description. Adding a unit to the helper without updating
        // the description leaves the two out of step.
        return ValueObjectsToDoubleHelper.TryEvaluate(meter, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Meter)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForDistance : ICustomFunction<Distance, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("mm, m");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="distance">Дистанция.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Distance distance, string dimension)
    {
        // The dimension must name a supported unit. An unknown unit throws with the type name and
        // the given text.
        ThrowIf.Argument.IsNull(dimension);

        // The value is converted through its meter value, so it accepts the same units as the
        // Meter overload.
        return ValueObjectsToDoubleHelper.TryEvaluate(distance.Meter, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Distance)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForLength : ICustomFunction<Length, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("mm, m");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="length">Длина.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Length length, string dimension)
    {
        // This overload null-checks the Length argument before reading its meter value.
        ThrowIf.Argument.IsNull(length);
        // An unknown dimension throws instead of returning a value.
        ThrowIf.Argument.IsNull(dimension);

        // The value is converted through its meter value, so it accepts the same units as the
        // Meter overload.
        return ValueObjectsToDoubleHelper.TryEvaluate(length.Meter, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Length)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForAngle : ICustomFunction<Angle, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("rad, deg");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="angle">Угол.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Angle angle, string dimension)
    {
        // The dimension is either "rad" or "deg". Any other text throws.
        ThrowIf.Argument.IsNull(dimension);

        return ValueObjectsToDoubleHelper.TryEvaluate(angle, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Angle)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForPrincipalAngle : ICustomFunction<PrincipalAngle, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("rad, deg");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="angle">Угол.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, PrincipalAngle angle, string dimension)
    {
        // An unknown dimension throws instead of returning a value.
        ThrowIf.Argument.IsNull(dimension);

        // The value is cast to Angle so it shares the Angle conversion and the same unit names.
        // The error message still names PrincipalAngle.
        return ValueObjectsToDoubleHelper.TryEvaluate((Angle)angle, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(PrincipalAngle)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForKilogram : ICustomFunction<Kilogram, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("g, kg");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="kilogram">Килограмм</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Kilogram kilogram, string dimension)
    {
        // The dimension is either "g" or "kg". Any other text throws.
        ThrowIf.Argument.IsNull(dimension);

        return ValueObjectsToDoubleHelper.TryEvaluate(kilogram, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Kilogram)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForWeight : ICustomFunction<Weight, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("g, kg");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="weight">Вес</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Weight weight, string dimension)
    {
        // This overload null-checks the Weight argument before reading its kilogram value.
        ThrowIf.Argument.IsNull(weight);
        // An unknown dimension throws instead of returning a value.
        ThrowIf.Argument.IsNull(dimension);

        // The value is converted through its kilogram value, so it accepts the same units as the
        // Kilogram overload.
        return ValueObjectsToDoubleHelper.TryEvaluate(weight.Kilogram, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Weight)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForSpeed : ICustomFunction<Speed, string, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithTwoParametersDescription("mm, m, km", "s, h");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="speed">Скорость</param>
    /// <param name="lengthDimension">Формат вывода для длины.</param>
    /// <param name="timeDimension">Формат вывода для времени.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Speed speed, string lengthDimension, string timeDimension)
    {
        // Both units are required. The length unit is one of "mm", "m" or "km", and the time unit
        // is "s" or "h".
        ThrowIf.Argument.IsNull(timeDimension);
        ThrowIf.Argument.IsNull(lengthDimension);

        // The value is converted from meters per second. An unsupported pair of units throws, and
        // the message lists both units.
        return ValueObjectsToDoubleHelper.TryEvaluate(speed.MeterPerSecond, lengthDimension, timeDimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Speed)} - {lengthDimension}, {timeDimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForLinearWeight : ICustomFunction<LinearWeight, string, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithTwoParametersDescription("kg, g", "m, mm");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="linearWeight">Линейная плотность</param>
    /// <param name="weightDimension">Формат вывода для веса.</param>
    /// <param name="lengthDimension">Формат вывода для длины.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, LinearWeight linearWeight, string weightDimension, string lengthDimension)
    {
        // Both unit strings and the value are null-checked before the value is read.
        ThrowIf.Argument.IsNull(lengthDimension);
        ThrowIf.Argument.IsNull(weightDimension);
        ThrowIf.Argument.IsNull(linearWeight);

        // The weight unit comes first and the length unit second, matching the kilogram per meter
        // form. Swapping the two arguments changes the result or makes the call throw.
        return ValueObjectsToDoubleHelper.TryEvaluate(linearWeight.KilogramPerMeter, weightDimension, lengthDimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(LinearWeight)} - {weightDimension}, {lengthDimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForArea : ICustomFunction<Area, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("m2, mm2");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="area">Площадь.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Area area, string dimension)
    {
        // This overload null-checks the Area argument before it is converted.
        ThrowIf.Argument.IsNull(area);
        ThrowIf.Argument.IsNull(dimension);

        // Only "m2" and "mm2" are listed in the description. Any dimension the helper rejects
        // throws.
        return ValueObjectsToDoubleHelper.TryEvaluate(area, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Area)} - {dimension}");
    }
}

/// <inheritdoc cref="ICustomFunction{T1,T2}"/>
[CustomFunction]
public sealed class ToFloatFunctionForPressure : ICustomFunction<Pressure, string, double>
{
    /// <summary>
    /// Имя функции.
    /// </summary>
    public string Name
        => "ToFloat";

    /// <summary>
    /// Описание функции.
    /// </summary>
    public string Description
        => Resources.Strings.ToFloatWithParameterDescription("pa");

    /// <summary>
    /// Вычисление
    /// </summary>
    /// <param name="evaluationContext">Контекст вычисления выражения</param>
    /// <param name="pressure">Давление.</param>
    /// <param name="dimension">Формат вывода.</param>
    public double Evaluate(ExpressionEvaluationContext evaluationContext, Pressure pressure, string dimension)
    {
        // Only "pa" is listed in the description. Any dimension the helper rejects throws.
        ThrowIf.Argument.IsNull(dimension);

        return ValueObjectsToDoubleHelper.TryEvaluate(pressure, dimension, out var output)
            ? output
            : throw new ArgumentException($"Incorrect dimension for {typeof(Pressure)} - {dimension}");
    }
}
