/*
 * Adapts the two untyped handler entry points, one for a product's type data and one for an
 * instance context, to a typed facade. Each checks its arguments, views the family as TFamily
 * through As and forwards to the matching abstract SetData overload.
 */
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass
{
    abstract class DefaultAttributesFamilyDataBuilderBase<TFamily> : IDefaultAttributesFamilyDataBuilder
        where TFamily : class, IPredefinedFamilyFacade
    {
        /// <summary>
        /// Fixed per subclass by its TFamily argument, not by the family it later receives.
        /// </summary>
        public Type FacadeType => typeof(TFamily);

        void IProductFamilyBuildingHandler.Handle(
            IReadOnlyPredefinedFamily family,
            ObjectTypeDataTransferObjectBuilder builder)
        {
            Guard.ThrowIf.Argument.IsNull(builder);
            Guard.ThrowIf.Argument.IsNull(family);

            SetData(family.As<TFamily>(), builder);
        }

        void IInstanceFamilyBuildingHandler.Handle(
            InstanceFamilyBuildingContext context,
            IReadOnlyPredefinedFamily family)
        {
            Guard.ThrowIf.Argument.IsNull(context);
            Guard.ThrowIf.Argument.IsNull(family);

            SetData(context, family.As<TFamily>());
        }

        protected abstract void SetData(TFamily facade, ObjectTypeDataTransferObjectBuilder builder);

        protected abstract void SetData(InstanceFamilyBuildingContext context, TFamily facade);
    }
}
