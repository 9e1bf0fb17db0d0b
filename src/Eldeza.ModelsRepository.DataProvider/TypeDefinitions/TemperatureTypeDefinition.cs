using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class TemperatureTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(Temperature);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.Temperature;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoTemperatureConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{1D098A12-01C5-4EC7-BCF8-722CEE352F33}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<Temperature>(Temperature.CreateOrThrow(ValueObjectsAccess.Kelvin.FromCelsius(0)));
    }
}
