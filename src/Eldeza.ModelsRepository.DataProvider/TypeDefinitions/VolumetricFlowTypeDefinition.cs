using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class VolumetricFlowTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(VolumetricFlow);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.VolumetricFlow;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoVolumetricFlowConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{A44B82A3-59B5-4912-B109-BC7A99FFFF40}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<VolumetricFlow>(VolumetricFlow.Default);
    }
}
