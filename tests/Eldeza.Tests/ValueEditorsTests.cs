using System;
using System.IO;
using System.Linq;
using Eldeza.CommonValueObjects;
using Eldeza.Container.Implementation;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CommonValueObjects.Editors's expandable value editors: the application's composite property description map (the one Eldeza.ModelsRepository.PropertyPage's family
/// description builder puts each property description through) gives a position's description as an expandable one
/// whose X, Y and Z rows edit the position; an edited row writes the whole position back and reads it again.
/// </summary>
public sealed class ValueEditorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_position_is_edited_through_its_coordinate_rows_and_written_back()
    {
        using var application = new StartedApplication(_dataFolder);
        var map = new Factory<ICompositePropertyDescriptionMap>().Create(application.Lifetime);
        var source = new PositionValue(new Position3D(1.0.FromMeter(), 2.0.FromMeter(), 3.0.FromMeter()));
        var position = PropertyDescription.ValueProvider.New("Insertion point", source).Build();

        var expandable = Assert.IsType<ExpandablePropertyDescription>(map.TryMap(position));
        var rows = ((ObjectDescription)expandable.GetValue()).PropertyDescriptions;
        var x = rows.Single(p => p.DisplayName == "X");
        x.SetValue((Meter?)5.0.FromMeter());

        Assert.Equal("Insertion point", expandable.DisplayName);
        Assert.Equal(new Position3D(5.0.FromMeter(), 2.0.FromMeter(), 3.0.FromMeter()), source.Value);
        Assert.Equal((Meter?)5.0.FromMeter(), x.GetValue());
        Assert.Equal((Meter?)2.0.FromMeter(), rows.Single(p => p.DisplayName == "Y").GetValue());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A property's value as the page's value providers hold it.
    /// </summary>
    private sealed class PositionValue(Position3D value) : IConcurrentValueProvider
    {
        private object? _value = value;

        public Type? ValueType => typeof(Position3D);

        public object? Value
        {
            get => _value;
            set
            {
                _value = value;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public LockState LockState => LockState.Unlocked;

        public EvaluationState EvaluationState => EvaluationState.Ok;

        public bool IsValueEditorReadOnly => false;

        public bool IsBrowsable => true;

        public RangeValues? RangeValidValues => null;

        public event EventHandler? ValueChanged;
        public event EventHandler? LockStateChanged { add { } remove { } }
        public event EventHandler? EvaluationStateChanged { add { } remove { } }
        public event EventHandler? IsValueEditorReadOnlyChanged { add { } remove { } }
        public event EventHandler? IsBrowsableChanged { add { } remove { } }
        public event EventHandler? RangeValidValuesChanged { add { } remove { } }
    }
}
