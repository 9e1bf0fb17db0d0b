/*
 * Checks that the issues collector keeps its remarks in the order they were reported. Each remark
 * becomes the matching localized text from Strings, with the element type's display name looked up
 * through JointElementTypeNames.
 */
using System;
using Eldeza.JointElementsSelectionProfile.CommandHandlers;
using Eldeza.JointElementsSelectionProfile.CommandHandlers.Resources;
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.JointElementsSelectionProfile.CommandHandlers: the remarks the profile editing data carries, gathered from the building and simplifying steps.
/// </summary>
public sealed class JointElementsSelectionProfileCommandHandlersTests
{
    [Fact]
    public void Remarks_keep_their_order_and_name_the_type_or_the_unknown_type()
    {
        var tee = new SelectionProfileJointElementType(new FamilyFacadeId(Guid.NewGuid()));
        var other = new SelectionProfileJointElementType(new FamilyFacadeId(Guid.NewGuid()));
        // Only tee is given a name, "Tee"; any other type falls back to the "Unknown" name passed
        // as the second argument.
        var collector = new JointElementsSelectionProfileIssuesCollector(
            new JointElementTypeNames(new[] { tee }.ToConstantDictionary(type => type, _ => "Tee"), "Unknown"));

        collector.MultipleMatchersForSameTypeWereMerged(tee, 2);
        collector.MatcherForUnknownElementTypeWasHidden();
        // other was never named, so its remark carries "Unknown" together with the count 3.
        collector.SeriesMatchingConditionWasMissing(other, 3);

        Assert.Equal(
            new[] { Strings.MultipleMatchersForSameTypeWereMerged("Tee", 2), Strings.MatcherForUnknownElementTypeWasHidden, Strings.SeriesMatchingConditionWasMissing("Unknown", 3) },
            collector.Collect().Messages.AsReadOnly());
    }
}
