/*
 * Converts the sum mask substring without storing its summation kind: the DTO holds only the type
 * name, and on reading the kind comes from the reading mask context.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Clipboard;

namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class SumMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<SumMaskSubstring, SummationKind, SumMaskSubstringDto>
    {
        public SumMaskSubstringDtoConverter(IMaskSubstringCreator<SummationKind, SumMaskSubstring> substringCreator)
            : base(substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));
        }

        /// <summary>
        /// The substring's own summation kind is not written; after a round trip it is replaced by
        /// the kind the reading context supplies.
        /// </summary>
        protected override SumMaskSubstringDto ToDto(SumMaskSubstring objInstance, ISerializationContext context)
        {
            return new SumMaskSubstringDto()
            {
                ValueTypeFullName = ValueTypeFullName,
            };
        }

        protected override bool TryExtractValueArgsFromDto(SumMaskSubstringDto dtoObject, ISerializationContext context, out SummationKind args)
        {
            if (context is IMaskStateProvider maskContext
                && maskContext.TryGetSummationKind(out SummationKind kind))
            {
                args = kind;
                return true;
            }

            // With no mask context or no kind available, extraction fails and the base class
            // creates an error substring from the default SummationKind.
            args = default;
            return false;
        }
    }
}
