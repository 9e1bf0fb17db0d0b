using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ValueObjectsToStringConverting.ToStringConverters;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Value objects turned to their display strings (Eldeza.ValueObjectsToStringConverting.ToStringConverters) by the converters the application start
/// gathers, and the formats, units and rounding they rest on.
/// </summary>
public sealed class ToStringConvertersTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly CultureInfo _culture = CultureInfo.CurrentCulture;

    public ToStringConvertersTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

    // The job: a property value is shown by the converter the started application finds for its type.
    [Fact]
    public void A_value_object_is_shown_by_the_converter_of_its_type()
    {
        using var application = new StartedApplication(_dataFolder);
        var provider = new Factory<IConcurrentToStringConvertersProvider>().Create(application.Lifetime);

        Assert.True(provider.TryGetConverter(typeof(Length), out var converter));
        Assert.True(Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(1.2345678), out var length));
        Assert.Equal("1234.568 мм", converter.Convert(length));
    }

    // The start fails, naming every editable type that has no converter.
    [Fact]
    public void The_start_check_names_the_editable_types_without_converter()
    {
        using var application = new StartedApplication(_dataFolder);
        var editable = new Factory<IConcurrentEditableTypeDefinitionProvider>().Create(application.Lifetime);
        var empty = new ConcurrentToStringConvertersProvider([], [], editable);

        var exception = Assert.Throws<ArgumentException>(() => new ConcurrentToStringConvertersValidator(editable, empty));

        Assert.Contains(typeof(Length).ToString(), exception.Message);
        Assert.Contains(typeof(string) + ",", exception.Message);
    }

    // At most three decimals; a value that rounds to zero shows "0", never "-0"; angles in degrees.
    [Theory]
    [InlineData(1d, "57.296 °")]
    [InlineData(-0.000001, "0 °")]
    public void Angles_are_shown_in_degrees_rounded_to_three_decimals(double radians, string expected)
    {
        var angle = new Angle(ValueObjectsAccess.Radian.FromRadian(radians));

        Assert.Equal(expected, new AngleToStringConverter().Convert(angle));
    }

    // Flows are stored per second and shown per hour.
    [Fact]
    public void A_flow_is_shown_in_cubic_meters_per_hour()
    {
        Assert.True(VolumetricFlow.TryCreate(ValueObjectsAccess.CubicMeterPerSecond.FromCubicMeterPerSecond(0.5), out var flow));

        Assert.Equal("1800 м3/ч", new VolumetricFlowToStringConverter().Convert(flow));
    }

    // A list of enum values shows the values it holds.
    [Fact]
    public void A_list_of_enum_values_shows_the_values_it_holds()
    {
        var converter = new EnumCollectionToStringConverter<PipeProfileType>();

        Assert.Equal(new ConcurrentLocalizedEnumConverter<PipeProfileType>().Convert(PipeProfileType.Ellipse),
            converter.Convert(new List<PipeProfileType> { PipeProfileType.Ellipse }));
    }

    public void Dispose()
    {
        CultureInfo.CurrentCulture = _culture;
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
