using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ValueObjectsComparison;
using Eldeza.ValueObjectsComparison.Comparators;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Value-object comparisons (Eldeza.ValueObjectsComparison.Comparators): a filter condition's property value compared with its reference
/// value by the comparator of the reference value's type, as the filters ask for it.
/// </summary>
public sealed class ValueObjectsComparisonTests
{
    private static Length L(double meters) => Length.TryCreate(new Meter(meters), out var length) ? length : throw new ArgumentOutOfRangeException(nameof(meters));

    private static ConcurrentValueObjectsComparatorsProvider Provider(params IValueObjectComparator[] comparators) =>
        new(comparators, [new EnumComparatorsGenerator()], new ConcurrentEditableTypeDefinitionProvider([new EnumTypeDefinition<PipeProfileType>()]));

    // The job: the filter finds the comparator by the condition's reference type and asks it whether
    // "property value <operator> reference value" holds; a type without comparator finds none.
    [Fact]
    public void A_filter_condition_is_compared_on_property_values_by_the_comparator_of_its_type()
    {
        var provider = Provider(new LengthComparator(), new StringComparator());

        Assert.True(provider.TryGetComparator(typeof(Length), out var comparator));
        Assert.True(comparator.IsConditionTrue(ComparisonOperator.GreaterOrEqual, L(2), L(1.5)));
        Assert.False(comparator.IsConditionTrue(ComparisonOperator.Less, L(2), L(1.5)));

        Assert.True(provider.TryGetComparator(typeof(PipeProfileType), out var generated));
        Assert.True(generated.IsConditionTrue(ComparisonOperator.NotEqual, PipeProfileType.Rect, PipeProfileType.Ellipse));
        Assert.False(provider.TryGetComparator(typeof(Guid), out _));
    }

    // Tolerance: values within the unit's epsilon are equal and ordered as neither greater nor less.
    [Fact]
    public void Values_within_the_epsilon_are_equal_and_not_ordered()
    {
        var comparator = new MeterComparator();
        Meter a = new(1), near = new(1 + Meter.Epsilon.Value / 2), far = new(1 + Meter.Epsilon.Value * 2);

        Assert.True(comparator.IsConditionTrue(ComparisonOperator.Equal, a, near));
        Assert.False(comparator.IsConditionTrue(ComparisonOperator.NotEqual, a, near));
        Assert.False(comparator.IsConditionTrue(ComparisonOperator.Greater, near, a));
        Assert.True(comparator.IsConditionTrue(ComparisonOperator.LessOrEqual, near, a));
        Assert.True(comparator.IsConditionTrue(ComparisonOperator.Greater, far, a));
        Assert.True(comparator.IsConditionTrue(ComparisonOperator.Less, a, far));
    }

    // Text operators are ordinal; each "does not" operator is the negation of its own.
    [Theory]
    [InlineData(ComparisonOperator.Contains, "duct-A1", "t-A", true)]
    [InlineData(ComparisonOperator.NotContains, "duct-A1", "t-a", true)]
    [InlineData(ComparisonOperator.StartsWith, "duct-A1", "duct", true)]
    [InlineData(ComparisonOperator.DoesNotStartWith, "duct-A1", "duct", false)]
    [InlineData(ComparisonOperator.EndsWith, "duct-A1", "A1", true)]
    [InlineData(ComparisonOperator.DoesNotEndWith, "duct-A1", "a1", true)]
    [InlineData(ComparisonOperator.Equal, "Abc", "abc", false)]
    public void String_operators(ComparisonOperator comparisonOperator, string value, string reference, bool expected) =>
        Assert.Equal(expected, new StringComparator().IsConditionTrue(comparisonOperator, value, reference));

    // The operators of a type are "not specified" (any value: always true) then its groups' operators;
    // an operator outside them is false, even on operands of another type.
    [Fact]
    public void Operators_follow_the_groups_and_others_are_false()
    {
        var comparator = new GuidComparator();

        Assert.Equal([ComparisonOperator.NotSpecified, ComparisonOperator.Equal, ComparisonOperator.NotEqual], comparator.SupportedOperators.ToArray());
        Assert.True(comparator.IsConditionTrue(ComparisonOperator.NotSpecified, Guid.NewGuid(), Guid.NewGuid()));
        Assert.False(comparator.IsConditionTrue(ComparisonOperator.Greater, "a", 1));
        Assert.Equal(7, new LengthComparator().SupportedOperators.ToArray().Length);
    }

    // Position lists are equal only when the positions at every index are equal.
    [Fact]
    public void Position_lists_are_equal_only_when_every_pair_is_equal()
    {
        var comparator = new Position3DCollectionComparator();
        Position3D[] positions = [new(new Meter(0), new Meter(0), new Meter(0)), new(new Meter(1), new Meter(2), new Meter(3))];
        Position3D[] others = [new(new Meter(5), new Meter(5), new Meter(5)), new(new Meter(6), new Meter(6), new Meter(6))];

        Assert.True(comparator.IsConditionTrue(ComparisonOperator.Equal, positions, positions.Clone()));
        Assert.False(comparator.IsConditionTrue(ComparisonOperator.Equal, positions, others));
    }

    // Operands of another type, or none, are refused.
    [Fact]
    public void Mismatched_or_missing_operands_are_refused()
    {
        var comparator = new LengthComparator();

        Assert.Throws<InvalidCastException>(() => comparator.IsConditionTrue(ComparisonOperator.Equal, L(1), 1.0));
        Assert.ThrowsAny<ArgumentException>(() => comparator.IsConditionTrue(ComparisonOperator.Equal, L(1), null!));
    }

    // The application start fails while an editable type has no comparator, naming every such type;
    // an enum that user options may not use is not asked for.
    [Fact]
    public void The_validator_names_the_editable_types_without_comparator()
    {
        var editable = new ConcurrentEditableTypeDefinitionProvider([new EnumTypeDefinition<PipeProfileType>(), new EnumTypeDefinition<ComparisonOperator>(), new TypeDefinitionIdTypeDefinition()]);
        var provider = new ConcurrentValueObjectsComparatorsProvider([new GuidComparator()], [], editable);

        var exception = Assert.Throws<ArgumentException>(() => new ConcurrentValueObjectsComparatorsValidator(editable, provider));
        Assert.Equal($"Comparators for {typeof(PipeProfileType)},{typeof(TypeDefinitionId)} not found", exception.Message);
    }
}
