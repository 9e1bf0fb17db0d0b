using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class ZeroToOneScalarTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(ZeroToOneScalar);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.FractionOfWhole;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoZeroToOneScalarConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("365899EB-7550-4FEE-87AB-407BE67F92D8"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<ZeroToOneScalar>(ZeroToOneScalar.Zero);
    }
}
