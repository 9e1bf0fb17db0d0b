/*
 * Maps counter mask substrings to and from CounterMaskSubstringDto, storing the counter's instance
 * id and whether it equals the mask context's global counter. On reading, a set global flag makes
 * the reading context's global counter id win over the stored id.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto.Converters;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Clipboard;

namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters
{
    /// <summary>
    /// Converts counter substrings by their instance id; the mask's global counter is marked as global.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class CounterMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<CounterMaskSubstring, InstanceId, CounterMaskSubstringDto>
    {
        /// <summary>
        /// Converts InstanceId to and from its DTO form; taken from the type schema once, in the
        /// constructor.
        /// </summary>
        private readonly IDtoConverter<InstanceId, DtoInstanceId> _instanceIdConverter;

        public CounterMaskSubstringDtoConverter(IConcurrentTypeDefinitionSchema typeDefinitionSchema, IMaskSubstringCreator<InstanceId, CounterMaskSubstring> substringCreator)
            : base(substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));

            _instanceIdConverter = typeDefinitionSchema.GetDtoConverterOrThrow<InstanceId, DtoInstanceId>();
        }

        protected override CounterMaskSubstringDto ToDto(CounterMaskSubstring objInstance, ISerializationContext context)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            // IsGlobal is false, not null, when the context is not an IMaskStateProvider, so a
            // written DTO always carries a value for it.
            return new CounterMaskSubstringDto()
            {
                ValueTypeFullName = ValueTypeFullName,
                CounterId = _instanceIdConverter.ToDto(objInstance.CounterId),
                IsGlobal = context is IMaskStateProvider maskContext && maskContext.GetGlobalCounterId().Equals(objInstance.CounterId),
            };
        }

        protected override bool TryExtractValueArgsFromDto(CounterMaskSubstringDto dtoObject, ISerializationContext context, out InstanceId args)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A missing CounterId or IsGlobal throws instead of returning false; both are checked
            // even when the stored id will not be used.
            if (dtoObject.CounterId == null)
                throw new DtoWasNotInitException("CounterMaskSubstringDto.CounterId");

            if (dtoObject.IsGlobal == null)
                throw new DtoWasNotInitException("CounterMaskSubstringDto.IsGlobal");

            // Without a mask context the global counter cannot be resolved, so this returns false
            // and the base class builds an error substring from the default id.
            if (context is not IMaskStateProvider maskContext)
            {
                args = default;
                return false;
            }

            // Example: a DTO written with IsGlobal true resolves to whatever GetGlobalCounterId
            // returns for the reading context, not to the stored CounterId.
            args = dtoObject.IsGlobal == true
                ? maskContext.GetGlobalCounterId()
                : _instanceIdConverter.FromDto(dtoObject.CounterId);

            return true;
        }
    }
}
