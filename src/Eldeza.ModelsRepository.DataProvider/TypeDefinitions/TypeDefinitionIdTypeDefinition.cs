using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using JetBrains.Annotations;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class TypeDefinitionIdTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(TypeDefinitionId);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.TypeDefinitionId;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoTypeDefinitionIdConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("68E7D34E-14DE-4800-A927-4B9D0A6BF707"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<TypeDefinitionId>(new TypeDefinitionId(Guid.Empty));
    }
}
