/*
 * Checks a PropertyDescription built over a stub value provider: the description reads the
 * provider's value, type, lock state and range, and follows the provider's change events. The stub
 * raises events only from its Value setter, Lock and SetRange, so each test drives the description
 * through those three. The tests cover the watermark for a missing value, null handling by value
 * type, a lock state bound to several sources, and change notification for the valid range.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.PropertyPage.Interfaces;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.PropertyPage.Interfaces: a property description over a value provider, as the property page builds it.
/// </summary>
public sealed class PropertyPageInterfacesTests
{
    /// <summary>
    /// ValueType is fixed by the constructor argument; evaluation, read-only and browsable states
    /// are constants, so their events are declared but never raised.
    /// </summary>
    private sealed class Provider(Type type, object? value) : IConcurrentValueProvider
    {
        private object? _value = value;
        public event EventHandler? ValueChanged;
        public event EventHandler? LockStateChanged;
        public event EventHandler? EvaluationStateChanged;
        public event EventHandler? IsValueEditorReadOnlyChanged;
        public event EventHandler? IsBrowsableChanged;
        public event EventHandler? RangeValidValuesChanged;
        public Type? ValueType => type;
        /// <summary>
        /// The event is raised after the new value is stored, so a listener that rereads Value gets
        /// the new value.
        /// </summary>
        public object? Value { get => _value; set { _value = value; ValueChanged?.Invoke(this, EventArgs.Empty); } }
        public LockState LockState { get; private set; }
        public EvaluationState EvaluationState => EvaluationState.Ok;
        public bool IsValueEditorReadOnly => false;
        public bool IsBrowsable => true;
        public RangeValues? RangeValidValues { get; private set; }

        public void Lock(LockState state)
        {
            LockState = state;
            LockStateChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetRange(RangeValues range)
        {
            RangeValidValues = range;
            RangeValidValuesChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    [Fact]
    public void ValueOfSeveralObjectsShowsTheDifferentValuesWatermark()
    {
        var provider = new Provider(typeof(string), null);
        var description = PropertyDescription.ValueProvider.New("Name", provider).WithWatermark("type a name").Build();
        // With a null value the description reports the "different values" watermark, not the one
        // given to the builder.
        Assert.Null(description.GetValue());
        Assert.Equal("different values", description.Watermark);
        provider.Value = "a";
        Assert.Equal("a", description.GetValue());
        // Once a value is present, the builder's own watermark comes back.
        Assert.Equal("type a name", description.Watermark);
    }

    [Fact]
    public void NullSetsTheDefaultOfAValueTypeAndIsRefusedForOthers()
    {
        var number = new Provider(typeof(int), 5);
        // For typeof(int) a null is turned into default(int), so the 5 becomes 0.
        PropertyDescription.ValueProvider.New("N", number).Build().SetValue(null);
        Assert.Equal(0, number.Value);
        // For a reference type such as string the same call throws instead.
        Assert.Throws<InvalidOperationException>(() => PropertyDescription.ValueProvider.New("S", new Provider(typeof(string), "s")).Build().SetValue(null));
    }

    [Fact]
    public void LockStateBoundToSeveralSourcesIsMixedUntilTheyAgree()
    {
        var first = new Provider(typeof(int), 1);
        var second = new Provider(typeof(int), 2);
        IPropertyDescription[] sources = { PropertyDescription.ValueProvider.New("A", first).Build(), PropertyDescription.ValueProvider.New("B", second).Build() };
        // The target's lock state is bound to the two sources, not to its own provider.
        var target = PropertyDescription.ValueProvider.New("T", new Provider(typeof(int), 0)).WithLockStateBinding(sources).Build();
        first.Lock(LockState.Locked);
        // Only the first source is locked, so the sources disagree and the bound state is Mixed;
        // after the second one locks too they agree on Locked.
        Assert.Equal(LockState.Mixed, target.LockState);
        second.Lock(LockState.Locked);
        Assert.Equal(LockState.Locked, target.LockState);
    }

    [Fact]
    public void RangeOfValidValuesFollowsTheProvider()
    {
        var provider = new Provider(typeof(int), 1);
        var description = PropertyDescription.ValueProvider.New("N", provider).Build();
        // No range has been set yet, so asking for it must throw.
        Assert.ThrowsAny<Exception>(() => description.GetRangeValidValuesOrThrow());
        var raised = 0;
        description.RangeValidValuesChanged += (_, _) => raised++;
        provider.SetRange(new RangeValues(new object[] { 1, 2 }, false));
        // An equal range set a second time; the assertion on raised expects a single notification
        // for both calls.
        provider.SetRange(new RangeValues(new object[] { 1, 2 }, false));
        // The stored objects 1 and 2 are cast to int on the way out.
        Assert.Equal(new[] { 1, 2 }, description.CastRangeValidValuesOrThrow<int>());
        Assert.Equal(1, raised);
    }
}
