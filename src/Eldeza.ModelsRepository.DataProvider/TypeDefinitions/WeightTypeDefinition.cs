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
    internal sealed class WeightTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(Weight);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.Mass;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoWeightConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{004980F1-9140-4695-AF1F-BFEFC790F853}"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<Weight>(Weight.Default);
    }
}
