using JetBrains.Annotations;
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class UIntTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(uint);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.UInt;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<uint>();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("53A907D0-E343-4aa7-81E8-E8820845EE44"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<uint>(0);
    }
}
