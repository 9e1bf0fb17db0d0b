using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    [PublicAPI]
    [TypeDefinition]
    internal sealed class VolumetricFlowPressurePairTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(VolumetricFlowPressurePair);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.VolumetricFlowPressurePair;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoVolumetricFlowPressurePairConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{F1FC9BFB-EF64-49AC-ADF0-3FB53FAB6E3D}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<VolumetricFlowPressurePair>(new VolumetricFlowPressurePair(VolumetricFlow.Default, Pressure.Default));
    }
}
