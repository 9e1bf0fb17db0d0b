/*
 * Abstract base for creating a joint-elements selection profile product. Subclasses supply the
 * template name; this class fixes the display name and passes both on to CreateProductCommandBase.
 */
using Guard;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Product
{
    public abstract class CreateJointElementsSelectionProfileCommand : CreateProductCommandBase
    {
        protected CreateJointElementsSelectionProfileCommand(string templateName) : base(templateName, Strings.CreateJointElementsSelectionProfile)
        {
            Guard.ThrowIf.Argument.IsNull(templateName);
        }      
    }
}
