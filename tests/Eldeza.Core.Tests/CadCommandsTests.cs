/*
 * Checks that the model command validator refuses a project document command whose cache entry
 * yields no product data. It also checks that the refusal carries the message for template
 * products. A stub entry stands in for such a product.
 */
using System;
using Eldeza.CadCommands;
using Eldeza.CadCommands.ExecutionValidator;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The execution checks of the CAD commands (Eldeza.CadCommands).
/// </summary>
public sealed class CadCommandsTests
{
    [Fact]
    public void A_model_command_is_refused_with_the_template_message_for_a_product_with_no_data()
    {
        // The parameters wrap the stub entry, whose GetData returns null.
        var parameters = new ProjectDocumentCommandCanExecuteParameters(new EmptyEntry());

        Assert.False(new ConcurrentModelProjectDocumentCommandExecutionValidator().CanExecute(parameters, out var error));
        Assert.Equal("This command cannot be called for template products.", error);
    }

    /// <summary>
    /// Minimal cache entry with a default id whose data is null, standing in for a product that has
    /// no data.
    /// </summary>
    private sealed class EmptyEntry : IDataCacheEntry<IProductData>
    {
        public InstanceId Id => default;

        public Type DataIfaceId => typeof(IProductData);

        public IProductData GetData() => null!;
    }
}
