/*
 * Builds type definitions either directly or through a schema that holds base definitions and
 * generators, then checks the flags of generated definitions and carries values to DTO form and
 * back. Every value test goes through the shared RoundTrip helper, so a value comes back equal
 * only when both converter directions agree.
 */
using System;
using System.Collections.Generic;
using Eldeza.HVAC.ValueObjects;
using Eldeza.MeshCompression;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataProvider's type definitions and generators: the definitions the schema generates from the base ones,
/// and values carried to their DTO form and back through a definition's converter.
/// </summary>
public sealed class TypeDefinitionsTests
{
    /// <summary>
    /// Sends the value through ToDtoDirect and straight back through FromDtoDirect of the same
    /// converter, so one equality assertion covers both directions; a failure in either shows up as
    /// an unequal value or an exception here.
    /// </summary>
    private static object RoundTrip(ITypeDefinition definition, object value) =>
        definition.DtoConverter.FromDtoDirect(definition.DtoConverter.ToDtoDirect(value));

    [Fact]
    public void The_schema_generates_lists_and_sets_two_levels_deep_and_only_lists_keep_the_custom_family_flag()
    {
        // The only base definitions are string and the ConnectionPointTag enum, with list and set
        // generators and no aggregating generators, so every type asked for below has to be
        // generated from these two.
        var schema = new ConcurrentTypeDefinitionSchema(new ITypeDefinition[] { new StringTypeDefinition(), new EnumTypeDefinition<ConnectionPointTag>() },
            new ITypeDefinitionGenerator[] { new ListTypeDefinitionGenerator(), new SetTypeDefinitionGenerator() },
            Array.Empty<IAggregatingTypeDefinitionGenerator>(), new ConcurrentCustomTypeSerializerFactory());
        // The set-of-enum definition is asked for before any other, so this also checks that the
        // set generator accepts an enum element type.
        var tags = schema.GetTypeDefinition(typeof(IReadOnlySet<ConnectionPointTag>));

        Assert.True(schema.GetTypeDefinition(typeof(IReadOnlyList<string>)).CanUseInCustomFamilies);
        Assert.False(schema.GetTypeDefinition(typeof(IReadOnlySet<string>)).CanUseInCustomFamilies);
        // A list of sets of strings needs the set generator and then the list generator applied to
        // its output, so a generated definition must itself serve as a base.
        Assert.True(schema.TryGetTypeDefinition(typeof(IReadOnlyList<IReadOnlySet<string>>), out _));
        // Assert.Equal compares as sequences, and with a single element the set's order cannot
        // make it fail.
        Assert.Equal(new[] { ConnectionPointTag.Undefined }, (IReadOnlySet<ConnectionPointTag>)RoundTrip(tags, new HashSet<ConnectionPointTag> { ConnectionPointTag.Undefined }));
    }

    [Fact]
    public void A_generated_constant_starts_from_the_base_types_default_value()
    {
        // The field's starting value is the base definition's default wrapped in ConstantValue,
        // which the test expects to be string.Empty for the string definition.
        var constant = new ConstantValueTypeDefinitionGenerator().CreateTypeDefinition<string, string>(new StringTypeDefinition());

        Assert.Equal(new ConstantValue<string>(string.Empty), constant.CreateField().GetValue());
    }

    [Fact]
    public void A_mesh_is_stored_compressed_and_read_back_whole()
    {
        // Fractional and negative coordinates are used so that a lossy encoding of the coordinates
        // would show up as unequal vertices.
        var vertex = new Position3D(ValueObjectsAccess.Meter.FromMeter(1.5), ValueObjectsAccess.Meter.FromMeter(-2), ValueObjectsAccess.Meter.FromMeter(0.25));
        // The same vertex appears twice, and the assertions expect both copies and the faces 0, 1,
        // 2 back unchanged, so the stored form must not merge duplicate vertices.
        var mesh = MeshCompressor.ToCompressedMesh(new Mesh.Mesh(new[] { Position3D.Zero, vertex, vertex }, new[] { 0, 1, 2 }));

        var read = (CompressedMesh)RoundTrip(new CompressedMeshTypeDefinition(), mesh);

        Assert.Equal(new[] { Position3D.Zero, vertex, vertex }, read.Mesh.Vertices);
        Assert.Equal(new[] { 0, 1, 2 }, read.Mesh.Faces);
    }

    [Fact]
    public void Ifc_values_come_back_equal_from_their_dto_form()
    {
        // Each value is built from fresh random ids, so equality after the round trip can only
        // come from the ids being carried, not from defaults.
        var project = new ImportedIfcProjectId(IfcGuid.NewIfcGuid());
        var import = new IfcMappingImportMaskDependency("Pset_Common", "Reference", new TypeDefinitionId(Guid.NewGuid()));
        var export = new IfcMappingExportMaskDependency(new FamilyFacadeId(Guid.NewGuid()), new DataValueFieldId("Width"));

        Assert.Equal(project, RoundTrip(new ImportedIfcProjectIdTypeDefinition(), project));
        Assert.Equal(import, RoundTrip(new IfcMappingImportMaskDependencyTypeDefinition(), import));
        Assert.Equal(export, RoundTrip(new IfcMappingExportMaskDependencyTypeDefinition(), export));
    }
}
