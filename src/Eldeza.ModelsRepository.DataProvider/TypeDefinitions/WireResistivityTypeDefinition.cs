using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class WireResistivityTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(WireResistivity);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.WireResistivity;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoWireResistivityConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{04869155-CE72-4945-AC9A-FB0B7291D1A8}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<WireResistivity>(WireResistivity.Default);
    }
}
