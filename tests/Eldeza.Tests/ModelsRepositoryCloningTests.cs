using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.Cloning.Implementation.ReferenceTraverser.ReferenceToRootNodeExtraction;
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The reimport strategy a cloning pass reads from its parameters (059).
/// </summary>
public sealed class ModelsRepositoryCloningTests
{
    [Fact]
    public void The_reimport_strategy_set_on_the_parameters_is_the_one_the_cloning_reads()
    {
        var parameters = new CloningParameters().WithReimportStrategyMap(
            new ReimportStrategyMap(ReimportStrategy.ReimportWithTransparentDeprecatedRestore));

        Assert.Equal(ReimportStrategy.ReimportWithTransparentDeprecatedRestore,
                     parameters.GetReimportStrategyMap().GetStrategyOrThrow(InstanceId.Empty));
    }

    [Fact]
    public void Parameters_without_a_map_give_the_empty_map_which_chooses_no_strategy()
    {
        var map = new CloningParameters().GetReimportStrategyMap();

        Assert.Same(ReimportStrategyMap.Empty, map);
        Assert.Throws<InvalidOperationException>(() => map.GetStrategyOrThrow(InstanceId.Empty));
    }

    [Fact]
    public void A_constant_is_taken_apart_into_the_keys_and_values_the_reference_providers_see()
    {
        var value = new List<object> { "a", new Dictionary<string, object> { ["k"] = new[] { 2, 3 } } };

        Assert.Equal(new object[] { "a", "k", 2, 3 }, ComplexValueDecomposer.DecomposeValue(value));
    }
}
