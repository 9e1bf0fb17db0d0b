using System;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataProvider's value-type schema as the application lifetime built as Init builds it holds it, with the
/// type definitions its custom registrator registers.
/// </summary>
public sealed class ModelsDataProviderRegistrationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void The_application_schema_holds_the_registered_type_definitions()
    {
        using var application = new StartedApplication(_dataFolder);
        var schema = new Factory<IConcurrentTypeDefinitionSchema>().Create(application.Lifetime);

        var definition = schema.GetTypeDefinition(typeof(string));

        Assert.Same(definition, schema.GetTypeDefinition(definition.TypeDefinitionId));
        Assert.Equal(string.Empty, definition.CreateField().GetValue());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
