/*
 * Checks family matching for an object presenting one facade. It matches a required set only when
 * every required facade is among its own, so the empty set matches and a set with one extra facade
 * does not.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Utils;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.Utils's family matching of a product or product instance against the families a template requires.
/// </summary>
public sealed class ModelsRepositoryUtilsTests
{
    [Fact]
    public void An_object_matches_only_when_it_presents_every_required_family()
    {
        var present = new FamilyFacadeId(Guid.NewGuid());
        var missing = new FamilyFacadeId(Guid.NewGuid());
        var matching = new ProductOrProductInstanceFamiliesForMatching(InstanceId.Empty, ConstantSet.Create(present));

        Assert.True(matching.DoesMatchRequiredFamilies(ConstantSet.Create(present)));
        Assert.True(matching.DoesMatchRequiredFamilies(ConstantSet.Create<FamilyFacadeId>()));
        // One missing facade out of two is enough to fail the match.
        Assert.False(matching.DoesMatchRequiredFamilies(ConstantSet.Create(present, missing)));
    }
}
