/*
 * Describes a single-value field type T with a default value. The converter, id, localized name
 * and default must all be non-null. Every CreateField call makes a new DataField<T> seeded with
 * the stored default, and the type is always allowed in custom families.
 */
using System;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Fields;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    internal sealed class GenericTypeDefinition<T> : ITypeDefinition
    {
        /// <summary>
        /// This value is used only to seed fields made by CreateField; no property exposes it.
        /// </summary>
        private readonly T _defaultValue;

        public GenericTypeDefinition(T defaultValue, IDtoConverter converter, TypeDefinitionId typeDefinitionId,
            string localizedName)
        {
            Guard.ThrowIf.Argument.IsNull(localizedName, nameof(localizedName));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionId, nameof(typeDefinitionId));
            Guard.ThrowIf.Argument.IsNull(converter, nameof(converter));
            Guard.ThrowIf.Argument.IsNull(defaultValue, nameof(defaultValue));

            this.DtoConverter = converter;
            this.TypeDefinitionId = typeDefinitionId;
            this.LocalizedName = localizedName;
            this._defaultValue = defaultValue;
        }

        public Type ValueType => typeof(T);

        public string LocalizedName { get; }

        public IDtoConverter DtoConverter { get; }

        public TypeDefinitionId TypeDefinitionId { get; }

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<T>(_defaultValue);
        }
    }
}
