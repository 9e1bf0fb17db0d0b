using System;
using System.Collections.Generic;
using Eldeza.Api.Model.Identifiers;
using Prisarix.Collections;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Api.Model.Serialization
{
    /// <summary>
    /// Provider of data convertors between builtin supported types and DTOs.
    /// </summary>
    internal sealed class DtoConvertersProvider : IDtoConvertersProvider
    {
        #region Private fields

        private readonly IConcurrentTypeDefinitionSchema _concurrentTypeDefinitionSchema;

        private readonly ConstantDictionary<Type, IDtoConverter> _exportDtoConverters;

        #endregion Private fields

        /// <summary>
        /// Initializes a new instance of the <see cref="DtoConvertersProvider"/> class.
        /// </summary>
        /// <param name="concurrentTypeDefinitionSchema">Schema of type definitions.</param>
        public DtoConvertersProvider(IConcurrentTypeDefinitionSchema concurrentTypeDefinitionSchema)
        {
            Guard.ThrowIf.Argument.IsNull(concurrentTypeDefinitionSchema, nameof(concurrentTypeDefinitionSchema));

            _concurrentTypeDefinitionSchema = concurrentTypeDefinitionSchema;
            // Converters are looked up by the DTO type they handle, so each converter's DtoType
            // becomes its key. The dictionary is built once per provider instance.
            _exportDtoConverters = GetExportConverters().ToConstantDictionary(x => x.DtoType);
        }

        /// <inheritdoc />
        public IDtoConverter GetDtoConverter(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // The exchange model's own types first, then the repository's type definitions.
            if (_exportDtoConverters.TryGetValue(type, out var exportConverter))
            {
                return exportConverter!;
            }

            return _concurrentTypeDefinitionSchema.GetTypeDefinition(type).DtoConverter;
        }

        /// <summary>
        /// Lists every export converter. Each one needs a DtoType of its own because that type is
        /// its lookup key.
        /// </summary>
        private IEnumerable<IDtoConverter> GetExportConverters()
        {
            // The only entry, keyed by typeof(EldezaInstanceRef).
            yield return new EldezaInstanceRefDtoConverter();
        }
    }
}
