/*
 * Checks the DTO conversion of typed model values. A converter built from a serializer for metres,
 * strings and type definition ids turns each value into bytes tagged with its type and reads it
 * back. It refuses a type with no definition, and the specific converters refuse a record whose
 * list was never set and an angle outside the principal range.
 */
using System;
using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Serialization.Implementation;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// Model data stored by Eldeza.ModelsRepository.DataProvider: a typed value goes to its DTO record through the custom type serializer
/// the schema creates, as TypedObjectTypeDefinitionGenerator hands it to DtoTypedObjectConverter.
/// </summary>
public sealed class ModelDataPersistenceTests
{
    /// <summary>
    /// One converter serves all the facts, and only these three types have definitions.
    /// </summary>
    private static readonly DtoTypedObjectConverter Converter = new(new ConcurrentCustomTypeSerializerFactory().Create(
        new ITypeDefinition[] { new MeterTypeDefinition(), new StringTypeDefinition(), new TypeDefinitionIdTypeDefinition() }));

    [Fact]
    public void Values_of_several_types_are_stored_and_read_back()
    {
        // A type definition id made from two GUIDs, so the round trip covers a list value.
        var id = new TypeDefinitionId(new List<Guid> { Guid.NewGuid(), Guid.NewGuid() });
        foreach (var value in new TypedObject[] { new(new Meter(2.5), typeof(Meter)), new("duct", typeof(string)), new(id, typeof(TypeDefinitionId)) })
        {
            var dto = Converter.ToDto(value);

            Assert.Equal(value.Type, dto.ValueType);
            // Reads back from a copy of the stored bytes, so the round trip does not depend on
            // sharing the DTO's array.
            Assert.Equal(value, Converter.FromDto(new DtoTypedObject((byte[])dto.DtoValue.Clone(), dto.ValueType)));
        }
    }

    [Fact]
    public void A_value_of_a_type_without_definition_is_refused()
    {
        // int has no type definition, so the lookup throws KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => Converter.ToDto(new TypedObject(3, typeof(int))));
    }

    [Fact]
    public void A_record_whose_list_was_not_initialised_is_refused()
    {
        Assert.Throws<DtoWasNotInitException>(() => new DtoTypeDefinitionIdConverter().FromDto(new DtoTypeDefinitionId { Guids = null! }));
    }

    [Fact]
    public void A_stored_angle_outside_the_principal_range_is_refused_on_load()
    {
        // 4.0 lies outside the principal range, so loading it throws.
        Assert.Throws<InvalidOperationException>(() => new DtoPrincipalAngleConverter().FromDto(4.0));
    }
}
