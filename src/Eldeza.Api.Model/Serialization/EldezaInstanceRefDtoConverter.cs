using Eldeza.Api.Model.Identifiers;
using Prisarix.Common.Guard;
using System;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Api.Model.Serialization
{
    /// <summary>
    /// Data converter between <see cref="EldezaInstanceRef"/> and its DTO.
    /// </summary>
    internal sealed class EldezaInstanceRefDtoConverter : IDtoConverter
    {
        /// <inheritdoc />
        public object ToDtoDirect(object value)
        {
            // EldezaInstanceRef serves as its own DTO, so the value passes through unchanged in
            // both directions. Only null is rejected.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            return value;
        }

        /// <inheritdoc />
        public object FromDtoDirect(object value)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            return value;
        }

        /// <inheritdoc />
        public Type DtoType => typeof(EldezaInstanceRef);
    }
}
