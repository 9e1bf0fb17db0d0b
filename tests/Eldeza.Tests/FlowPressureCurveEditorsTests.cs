using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CommonValueObjects;
using Eldeza.CommonValueObjects.Editors.ExpandableObjects;
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.Container.Implementation;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CommonValueObjects.Editors: a flow–pressure curve as the application's composite property description map (the one Eldeza.ModelsRepository.PropertyPage's family
/// description builder puts each property description through) gives it: a list of pairs, each shown as its flow and
/// pressure rows, a new pair starting at zero; and the editor resolvers of a multiline text and of an incut's points,
/// each answering for its own type (the editors and their converters are WPF types and do not load here).
/// </summary>
public sealed class FlowPressureCurveEditorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_curve_s_pair_is_edited_through_its_flow_and_pressure_rows_and_a_new_pair_starts_at_zero()
    {
        using var application = new StartedApplication(_dataFolder);
        var map = new Factory<ICompositePropertyDescriptionMap>().Create(application.Lifetime);
        var source = new CurveValue([Pair(0.1, 50)]);
        var curve = PropertyDescription.ValueProvider.New("Fan curve", source).Build();

        var pairs = Assert.IsType<CollectionModifierPropertyDescription<VolumetricFlowPressurePair, VolumetricFlowPressurePairCollectionObject>>(map.TryMap(curve));
        var shown = (IReadOnlyList<VolumetricFlowPressurePairCollectionObject>)pairs.GetValue();
        var rows = pairs.Convert(shown.Single()).PropertyDescriptions;
        Assert.Equal(new[] { Strings.VolumetricFlow, Strings.Pressure }, rows.OrderBy(row => row.PropertyOrder.Order).Select(row => row.DisplayName));
        rows.Single(row => row.DisplayName == Strings.VolumetricFlow).SetValue((VolumetricFlow?)Pair(0.3, 0).VolumetricFlow);
        pairs.SetValue(shown.Append(pairs.CreateNewObject()).ToList());

        Assert.Equal(new[] { Pair(0.3, 50), Pair(0, 0) }, (IEnumerable<VolumetricFlowPressurePair>)source.Value!);
    }

    [Fact]
    public async Task The_multiline_text_and_incut_points_resolvers_answer_for_their_own_type_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var resolvers = new Factory<IReadOnlyList<IEditorResolver>>().Create(project);

        // Some other resolvers' checks touch WPF types, which do not load here: each resolver is found by name.
        var text = Assert.Single(resolvers, r => r.GetType().Name == "MultilineStringEditorResolver");
        var points = Assert.Single(resolvers, r => r.GetType().Name == "SurfaceIncutPointsEditorResolver");
        Assert.Equal(new[] { true, false, false }, new[] { typeof(MultilineString), typeof(SurfaceIncutPoints), typeof(string) }.Select(text.IsSupport));
        Assert.Equal(new[] { false, true, false }, new[] { typeof(MultilineString), typeof(SurfaceIncutPoints), typeof(string) }.Select(points.IsSupport));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static VolumetricFlowPressurePair Pair(double cubicMetersPerSecond, double pascals) =>
        new(VolumetricFlow.CreateOrThrow(cubicMetersPerSecond.FromCubicMeterPerSecond()), Pressure.CreateOrThrow(pascals.FromPascal()));

    /// <summary>
    /// A curve's value as the page's value providers hold it.
    /// </summary>
    private sealed class CurveValue(VolumetricFlowPressurePair[] value) : IConcurrentValueProvider
    {
        private object? _value = value;

        public Type? ValueType => typeof(VolumetricFlowPressurePair[]);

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
