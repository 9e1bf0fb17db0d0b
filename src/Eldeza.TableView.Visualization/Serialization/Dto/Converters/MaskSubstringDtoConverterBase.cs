/*
 * Base class for mask substring converters: the public ToDto and FromDto check the runtime type,
 * then delegate to two abstract hooks that each subclass implements for its substring, argument
 * and DTO types. Reading builds the substring through an injected creator, which makes either a
 * normal substring or an error one.
 */
using System;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;
using Eldeza.Clipboard;

namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters
{
    internal abstract class MaskSubstringDtoConverterBase<TValue, TValueArgs, TDto> : IExpressionSubstringDtoConverter
        where TValue : IMaskSubstring
        where TDto : ExpressionSubstringDto
    {
        private readonly IMaskSubstringCreator<TValueArgs, TValue> _substringCreator;

        protected abstract TDto ToDto(TValue objInstance, ISerializationContext context);

        protected abstract bool TryExtractValueArgsFromDto(
            TDto dtoObject,
            ISerializationContext context,
            out TValueArgs args);

        protected MaskSubstringDtoConverterBase(IMaskSubstringCreator<TValueArgs, TValue> substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _substringCreator = substringCreator;
        }

        public Type ValueType => typeof(TValue);

        /// <summary>
        /// Written into each DTO by the subclasses so the serialized form records which substring
        /// type produced it.
        /// </summary>
        protected string? ValueTypeFullName => typeof(TValue).AssemblyQualifiedName;

        public ExpressionSubstringDto ToDto(IExpressionSubstring value, ISerializationContext context)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            // A value of another substring type is rejected with an ArgumentException naming both
            // types.
            if (value is not TValue exactValue)
                throw new System.ArgumentException($"Type of input value has to be {typeof(TValue)}, but was {value.GetType()}");

            return ToDto(exactValue, context);
        }

        public IExpressionSubstring FromDto(ExpressionSubstringDto value, ISerializationContext context)
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            if (value is not TDto exactDto)
                throw new System.ArgumentException($"Type of input value has to be {typeof(TDto)}, but was {value.GetType()}");

            // Both failures lead to CreateWithError: when extraction fails the args are whatever
            // the subclass set, which is default in the subclasses here; when only the context is
            // missing, the extracted args are kept.
            if (!TryExtractValueArgsFromDto(exactDto, context, out TValueArgs args)
                || context is not IMaskStateProvider maskContext)
            {
                return _substringCreator.CreateWithError(args);
            }

            // Even with valid args, a context that cannot handle TValue yields an error substring;
            // only the success path passes the context's counter names to the creator.
            return maskContext.CanHandle<TValue>()
                ? _substringCreator.Create(args, maskContext.GetCountersNames())
                : _substringCreator.CreateWithError(args);
        }
    }
}
