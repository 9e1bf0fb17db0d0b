/*
 * Fans one property value out to every registered sub-setter, for both instance and type builders.
 * The value factory is wrapped in a Lazy, so it runs at most once per call however many
 * sub-setters read it, and not at all if none does.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass
{
    sealed class BuiltInIfcPropertySetter : IBuiltInIfcPropertySetter
    {
        private readonly ConstantList<IBuiltInIfcPropertySubSetter> _subSetters;

        public BuiltInIfcPropertySetter(ConstantList<IBuiltInIfcPropertySubSetter> subSetters)
        {
            // ConstantList is a struct; a default, uninitialised list is rejected here.
            Guard.ThrowIf.Argument.IsStructNotInitialized(subSetters.IsValid);
            _subSetters = subSetters;
        }

        public void SetProperty(
            ObjectInstanceDataTransferObjectBuilder builder,
            Func<object> valueFactory)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(valueFactory);

            var lazyValue = new Lazy<object>(valueFactory);
            // Sub-setters run in list order and each decides for itself whether to touch the
            // builder.
            foreach (var subSetter in _subSetters)
            {
                subSetter.SetProperty(builder, lazyValue);
            }
        }

        public void SetProperty(
            ObjectTypeDataTransferObjectBuilder builder,
            Func<object> valueFactory)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(valueFactory);

            var lazyValue = new Lazy<object>(valueFactory);
            foreach (var subSetter in _subSetters)
            {
                subSetter.SetProperty(builder, lazyValue);
            }
        }
    }
}
