/*
 * Converts the newline mask substring, which carries no data: the DTO holds only the type name and
 * the creator takes None as its argument.
 */
using Eldeza.ExpressionEditor.Visualization.Serialization.Dto;
using Eldeza.ExpressionEditor.Visualization.Substring;
using Eldeza.TableView.Visualization.Substrings;
using Eldeza.TableView.Visualization.Substrings.Creators;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.Clipboard;

namespace Eldeza.TableView.Visualization.Serialization.Dto.Converters
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class NewLineMaskSubstringDtoConverter : MaskSubstringDtoConverterBase<NewLineMaskSubstring, None, NewLineMaskSubstringDto>
    {
        public NewLineMaskSubstringDtoConverter(IMaskSubstringCreator<None, NewLineMaskSubstring> substringCreator)
            : base(substringCreator)
        {
            Guard.ThrowIf.Argument.IsNull(substringCreator, nameof(substringCreator));
        }

        /// <summary>
        /// Neither objInstance nor context is read, so even a null objInstance produces a DTO.
        /// </summary>
        protected override NewLineMaskSubstringDto ToDto(NewLineMaskSubstring objInstance, ISerializationContext context)
        {
            return new NewLineMaskSubstringDto()
            {
                ValueTypeFullName = ValueTypeFullName,
            };
        }

        /// <summary>
        /// Extraction cannot fail, so whether the result is a normal or an error substring depends
        /// only on the mask context checks in the base class.
        /// </summary>
        protected override bool TryExtractValueArgsFromDto(NewLineMaskSubstringDto dtoObject, ISerializationContext context, out None args)
        {
            args = None.Value;
            return true;
        }
    }
}
