/*
 * Type definition for TypedObject whose DTO converter is supplied through the constructor rather
 * than created in a property initializer. The class has no TypeDefinition attribute, so it is
 * constructed with its converter instead. New fields default to a TypedObject holding 0 typed as
 * int.
 */
using JetBrains.Annotations;
using System;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <inheritdoc />
    internal sealed class TypedObjectTypeDefinition : ITypeDefinition
    {
        /// <inheritdoc />
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("96F3925A-78B0-4F2C-A63D-D33479BFD65B"));

        /// <inheritdoc />
        public TypedObjectTypeDefinition([NotNull] IDtoConverter converter)
        {
            // Rejecting null here means DtoConverter, which is set only in this constructor, is
            // never null afterwards.
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));

            DtoConverter = converter;
        }

        /// <inheritdoc />
        public Type ValueType => typeof(TypedObject);

        /// <inheritdoc />
        public string LocalizedName => Strings.TypedObject;

        /// <inheritdoc />
        public IDtoConverter DtoConverter { get; }

        /// <inheritdoc />
        public bool CanUseInCustomFamilies => true;

        /// <inheritdoc />
        public IDataField CreateField() => new DataField<TypedObject>(new TypedObject(0, typeof(int)));
    }
}
