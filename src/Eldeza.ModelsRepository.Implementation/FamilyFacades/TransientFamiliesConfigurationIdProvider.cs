/*
 * Holds one fixed repository object id, shared through a static field and built from constant
 * model and object GUIDs with null as its third argument.
 */
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal static class TransientFamiliesConfigurationIdProvider
{
    public static readonly RepositoryObjectId Id = new(
        new ModelId(Guid.Parse("12DF37F7-7679-44B8-8569-9D8F3DC16890")),
        new ModelObjectId(Guid.Parse("D6F99345-4AF8-4384-99C1-4B892D0846B1")),
        null);
}
