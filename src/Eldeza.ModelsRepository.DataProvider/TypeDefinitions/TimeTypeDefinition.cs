using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class TimeTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(Time);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.Time;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoTimeConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{7DF02937-12F8-46c9-B6CA-16E5AE7FBFDC}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<Time>(Time.Default);
    }
}
