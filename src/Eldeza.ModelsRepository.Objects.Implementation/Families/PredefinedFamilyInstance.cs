/*
 * Presents a stored repository object as a predefined family, keeping only a family facade id in
 * its data. Each read of the description uses that id to look it up in the connection's family
 * facade schema. Typed, checked and editable facades are all built by the connection data access,
 * which is handed this instance. Setting a description stores only its facade id, so later reads
 * reflect the new description.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

using R_FAM_DATA = Eldeza.ModelsRepository.Objects.Implementation.Families.PredefinedFamilyData;
using RO_FAM_D = Eldeza.ModelsRepository.PredefinedFamilies.IReadOnlyPredefinedFamily;
using R_FAM_D = Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamily;
using R_FAM_E = Eldeza.ModelsRepository.PredefinedFamilies.IPredefinedFamilyDescription;

namespace Eldeza.ModelsRepository.Objects.Implementation.Families
{
    [DataType("PredefinedFamilyInstance")]
    public sealed class PredefinedFamilyInstance 
        : 
            Family<R_FAM_DATA, R_FAM_E>, 
            IPredefinedFamily,
            RO_FAM_D
    {
        public PredefinedFamilyInstance(
            InstanceId id,
            IRepositoryConnectionDataAccess connectionDataAccess,
            IDataDescriptor<PredefinedFamilyInstance, PredefinedFamilyData, R_FAM_D, RO_FAM_D> dataDescriptor)
            : base(id, connectionDataAccess, dataDescriptor)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess);
            Guard.ThrowIf.Argument.IsNull(dataDescriptor);
        }

        /// <summary>
        /// Not cached: every access looks the description up again by the facade id currently
        /// stored, so it follows any change made through SetFamilyDescription.
        /// </summary>
        public R_FAM_E PredefinedFamilyDescription => ConnectionDataAccess.FamilyFacadeSchema.GetPredefinedFamilyDescription(FacadeId);

        protected override void SetFamilyDescription(R_FAM_E familyDescription)
        {
            // A null description is rejected before anything is written, so the stored facade id
            // is left unchanged.
            Guard.ThrowIf.Argument.IsNull(familyDescription);

            // Only the id is persisted; the description object itself is dropped and is fetched
            // again by PredefinedFamilyDescription.
            FacadeId = familyDescription.FacadeId;
        }

        public override IFamilyDescription FamilyDescription => PredefinedFamilyDescription;
        /// <summary>
        /// Unlike TryCast, no compatibility check is made here before the facade is requested.
        /// </summary>
        public override TFacade As<TFacade>() => ConnectionDataAccess.GetFamilyFacade<TFacade>(this);

        public bool TryCast<TFacade>([MaybeNullWhen(false)] out TFacade facade) where TFacade : class
        {
            // Compatibility is judged against the interface type declared by the current
            // description: when that type can be assigned to TFacade the facade is built;
            // otherwise the out value is null and false is returned.
            if (typeof(TFacade).IsAssignableFrom(PredefinedFamilyDescription.IfaceType))
            {
                facade = ConnectionDataAccess.GetFamilyFacade<TFacade>(this);

                return true;
            }

            facade = default;

            return false;
        }

        /// <summary>
        /// The read-only wrapper is built around this same instance rather than a copy.
        /// </summary>
        ReadOnlyPredefinedFamily<TFacade> IReadOnlyPredefinedFamily.AsPredefined<TFacade>() => new(this);

        public PredefinedFamily<TFacade> AsPredefined<TFacade>() where TFacade : class, IPredefinedFamilyFacade
            => new(this);

        /// <summary>
        /// Returns the same object narrowed to its read-only interface, so changes made through
        /// this instance are visible through it.
        /// </summary>
        public IReadOnlyPredefinedFamily AsReadOnly() => this;

        /// <summary>
        /// The three editable variants differ only in the arguments passed on: no field set for
        /// this one and AsTransientEditable, the caller's set for AsPartialEditable, and true as
        /// the last argument only for AsTransientEditable.
        /// </summary>
        public IFamilyFacadePropertiesSetter<TFacade> AsEditable<TFacade>() where TFacade : class, IPredefinedFamilyFacade
            => ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, null, false);
        
        public IFamilyFacadePropertiesSetter<TFacade> AsTransientEditable<TFacade>() where TFacade : class, IPredefinedFamilyFacade
            => ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, null, true);

        public IFamilyFacadePropertiesSetter<TFacade> AsPartialEditable<TFacade>(ISet<DataFieldId> editableFields) where TFacade : class, IPredefinedFamilyFacade
            => ConnectionDataAccess.GetFamilyEditableFacade<TFacade>(this, editableFields, false);

        private FamilyFacadeId FacadeId
        {
            get => GetValue(Data.FamilyId);
            set => SetValue(Data.FamilyId, value);
        }

        /// <summary>
        /// A null order is rejected before it is written.
        /// </summary>
        public override IReadOnlyDictionary<DataValueFieldId, int> PropertiesOrder 
        { 
            get => GetValue(Data.PropertiesOrder);
            set
            {
                Guard.ThrowIf.Argument.IsNull(value);
                
                SetValue(Data.PropertiesOrder, value);
            }
        }
    }
}
