using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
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
    internal sealed class TableCellStyleTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(TableCellStyle);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.TableCellStyle;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoTableCellStyleConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => false;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("0F5E1281-EAAE-4959-945E-4B2277E8877B"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<TableCellStyle>(new TableCellStyle(string.Empty, Distance.Zero, TableHorizontalAlignment.Left, TableVerticalAlignment.Top));
    }
}
