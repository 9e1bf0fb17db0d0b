/*
 * Checks how the value type correspondence provider pairs the application's text type with IFC
 * types for each schema version. The provider is given the started application's type definition
 * schema and a listing of IFC types per value type, defined in this file. That listing knows only
 * string values under IFC4. No project is opened; services come from the application lifetime.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Eldeza.Container.Implementation;
using Eldeza.IfcMapping.StandardDefinitions;
using Eldeza.IfcMapping.Visualization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.IfcMapping.StandardDefinitions: the correspondences of the started application's value types with the IFC data types a schema lists
/// for them (the schema snapshot files are not in the first commit, so the test gives the listing).
/// </summary>
public sealed class IfcMappingStandardDefinitionsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void A_value_type_corresponds_to_each_listed_ifc_type_and_defaults_to_the_listed_default()
    {
        using var application = new StartedApplication(_dataFolder);
        var typeDefinitions = new Factory<IConcurrentTypeDefinitionSchema>().Create(application.Lifetime);
        // The id of the type definition the application uses for string values.
        var text = typeDefinitions.GetTypeDefinition(typeof(string)).TypeDefinitionId;
        var provider = new ConcurrentIfcValueTypeCorrespondencesProvider(typeDefinitions, new TextTypes());

        // The default correspondence is built from the listing's default, IfcLabel, and is marked
        // as default.
        Assert.True(provider.TryGetDefaultCorrespondence(IfcVersion.Ifc4, text, out var byDefault));
        // IfcText is in the listing, so it corresponds too, but it is not marked as default (as
        // checked below).
        Assert.True(provider.TryGetCorrespondence(IfcVersion.Ifc4, text, new IfcTypeInfo("IfcText"), out var listed));
        Assert.Equal(("IfcLabel", true, "IfcText", false), (byDefault.IfcType.Name, byDefault.IsDefault, listed.IfcType.Name, listed.IsDefault));
        // IfcReal is not listed for text, so there is no correspondence.
        Assert.False(provider.TryGetCorrespondence(IfcVersion.Ifc4, text, new IfcTypeInfo("IfcReal"), out _));
        // The listing has nothing for IFC2x3, so even the default lookup fails.
        Assert.False(provider.TryGetDefaultCorrespondence(IfcVersion.Ifc2x3, text, out _));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Answers only for string under IFC4, with IfcLabel as default and IfcLabel and IfcText
    /// listed. Every other pair gets null and false.
    /// </summary>
    private sealed class TextTypes : IConcurrentIfcTypesByValueTypeSchema
    {
        public bool TryGetIfcTypes(IfcVersion schemaVersion, Type valueType, [MaybeNullWhen(false)] out IfcTypesOfValueType ifcTypes)
        {
            ifcTypes = schemaVersion == IfcVersion.Ifc4 && valueType == typeof(string)
                ? new IfcTypesOfValueType(new IfcTypeInfo("IfcLabel"), ConstantList.Create(new IfcTypeInfo("IfcLabel"), new IfcTypeInfo("IfcText")))
                : null;
            return ifcTypes is not null;
        }
    }
}
