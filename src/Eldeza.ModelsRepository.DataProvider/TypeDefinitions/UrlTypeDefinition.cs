using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class UrlTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(UrlString);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.Url;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoUrlStringConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{497A9E6A-F7CA-4003-989C-A3F32F79577A}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<UrlString>(UrlString.Empty);
    }
}
