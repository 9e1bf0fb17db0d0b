using JetBrains.Annotations;
using System;
using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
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
    internal sealed class TaggedCrossSectionAreaTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public Type ValueType => typeof(TaggedCrossSectionArea);

        /// <inheritdoc />
        public string LocalizedName { get; } = Strings.TaggedCrossSectionArea;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; } = new DtoTaggedCrossSectionAreaConverter();

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => false;

        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("EE6F1323-F541-4F2D-BB40-341D8486A4FB"));

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<TaggedCrossSectionArea>(new TaggedCrossSectionArea(Area.Default, ConnectionPointTag.Undefined));
    }
}
