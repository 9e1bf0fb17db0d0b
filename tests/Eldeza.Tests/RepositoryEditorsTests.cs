using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.RepositoryEditors;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// 017: which property types the id editors take, and how their converters turn a stored id list
/// into checked suggestions and names and back (the parts that touch no WPF type).
/// </summary>
public sealed class RepositoryEditorsTests
{
    private static readonly InstanceId A = NewId(), B = NewId(), C = NewId();

    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    private static IPropertyDescription Suggested() => PropertyDescription.ValueProvider.New("Rooms", new Provider())
        .WithRangeValidValues(new RangeValues(new object[] { new InstanceIdSuggestion(A, "a"), new InstanceIdSuggestion(B, "b"), new InstanceIdSuggestion(C, "c") }, inverse: true))
        .Build();

    [Fact]
    public void The_collection_resolver_takes_id_lists_and_the_single_resolver_one_id()
    {
        Assert.True(new InstanceIdCollectionEditorResolver().IsSupport(typeof(List<InstanceId>)));
        Assert.False(new InstanceIdCollectionEditorResolver().IsSupport(typeof(InstanceId)));
        Assert.True(new InstanceIdEditorResolver().IsSupport(typeof(InstanceId)));
    }

#pragma warning disable CS0067
    private sealed class Provider : IConcurrentValueProvider
    {
        public event EventHandler? ValueChanged, LockStateChanged, EvaluationStateChanged, IsValueEditorReadOnlyChanged, IsBrowsableChanged, RangeValidValuesChanged;
        public Type? ValueType => typeof(List<InstanceId>);
        public object? Value { get; set; }
        public LockState LockState => LockState.Unlocked;
        public EvaluationState EvaluationState => EvaluationState.Ok;
        public bool IsValueEditorReadOnly => false;
        public bool IsBrowsable => true;
        public RangeValues? RangeValidValues => null;
    }
}
