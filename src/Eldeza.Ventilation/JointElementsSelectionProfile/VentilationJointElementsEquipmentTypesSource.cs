/*
 * Builds the ventilation joint-elements profile type and an ordered list of equipment type ids
 * once, in the constructor, from the family facade schema. The attribute scopes one instance per
 * request under the project lifetime tag. After construction both properties are read-only, so the
 * proxy in this namespace only reads values fixed here.
 */
#nullable disable
#pragma warning disable

namespace Eldeza.Ventilation.JointElementsSelectionProfile
{
    using Eldeza.Core.Container.Attributes;
    using Eldeza.Core.Container.LifetimeScopes;
    using Eldeza.JointElementsSelectionProfile.EquipmentTypes;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.Families;
    using Eldeza.ModelsRepository.JointElementsSelectionProfile.Ventilation;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ModelsRepository.VentilationData;
    using Prisarix.Collections.WriteProtected.Constant.List;
    using Prisarix.Common.Guard;
    using System;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class VentilationJointElementsEquipmentTypesSource : IJointElementsEquipmentTypesSource
    {
        /// <summary>
        /// The order here fixes the order of OrderedEquipmentTypes: entry 0 is linear, then duct
        /// bend, tee, cross, diffuser, and entry 5 is plug. Adding or moving a type here changes
        /// the output the same way.
        /// </summary>
        private static readonly ConstantList<Type> OrderedEquipmentFacadeTypes =
            ConstantList.Create(
                typeof(ILinearVentilationEquipment),
                typeof(IDuctBendVentilationEquipment),
                typeof(ITeeVentilationEquipment),
                typeof(ICrossVentilationEquipment),
                typeof(IDiffuserVentilationEquipment),
                typeof(IPlugVentilationEquipment));

        public VentilationJointElementsEquipmentTypesSource(IConcurrentFamilyFacadeSchema facadeSchema)
        {
            ThrowIf.Argument.IsNull(facadeSchema);

            this.ProfileType = JointElementsProfileType.Create(facadeSchema, typeof(IVentilationJointElementsSelectionProfile));

            // The capacity is preset to the six facade types, so one entry is added per type.
            var builder = ConstantList.CreateBuilder<SelectionProfileJointElementType>(OrderedEquipmentFacadeTypes.Count);
            foreach(var facadeType in OrderedEquipmentFacadeTypes)
            {
                // The explicit cast requires the returned description to implement
                // IFamilyFacadeIdProvider. Otherwise an InvalidCastException escapes the
                // constructor and no source is built.
                var familyId = ((IFamilyFacadeIdProvider) facadeSchema.GetPredefinedFamilyDescription(facadeType)).FacadeId;
                builder.Add(new SelectionProfileJointElementType(familyId));
            }

            this.OrderedEquipmentTypes = builder.MoveToConstant();
        }

        public JointElementsProfileType ProfileType { get; }

        public ConstantList<SelectionProfileJointElementType> OrderedEquipmentTypes { get; }
    }
}
