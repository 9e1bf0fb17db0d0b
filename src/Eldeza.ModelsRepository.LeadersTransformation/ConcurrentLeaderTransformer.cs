/*
 * Keeps a leader's stored local position properties consistent with its global positions, which
 * depend on the product instance the leader is bound to and on the projection of an isometric
 * owner view. Most operations follow one path: get global positions, change the binding or the
 * source of the positions, then call SetLocalLeaderPositionParameters. That method has the helper
 * turn the global positions back into local properties using the current instance and camera
 * transformations, and the facade writes them. An unbound leader, or a leader without an isometric
 * owner, uses the identity matrix for the missing transformation. The transformation and property
 * work is delegated to the three injected services.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelRepository.CommonFamilyHelpers.Leaders;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.Leaders.Enums;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Prisarix.Common;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.LeadersTransformation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed partial class ConcurrentLeaderTransformer : IConcurrentLeaderTransformer
    {
        /// <summary>
        /// Supplies an instance's transformation and the family ids that transformation depends on;
        /// it is only queried for a non-empty instance id.
        /// </summary>
        private readonly IConcurrentProductInstanceTransformationProvider _instanceTransformationProvider;
        /// <summary>
        /// Converts between global positions and local position properties in both directions,
        /// given instance, model and camera transformations.
        /// </summary>
        private readonly IConcurrentLeaderTransformationHelper _leaderTransformationHelper;
        /// <summary>
        /// The only write path used here for binding and position properties on a leader family.
        /// </summary>
        private readonly IConcurrentLeaderFamilyPropertyAccessFacade _leaderFamilyPropertyAccessFacade;

        public ConcurrentLeaderTransformer(
            IConcurrentProductInstanceTransformationProvider instanceTransformationProvider,
            IConcurrentLeaderTransformationHelper leaderTransformationHelper,
            IConcurrentLeaderFamilyPropertyAccessFacade leaderFamilyPropertyAccessFacade)
        {
            Guard.ThrowIf.Argument.IsNull(instanceTransformationProvider, nameof(instanceTransformationProvider));
            Guard.ThrowIf.Argument.IsNull(leaderTransformationHelper, nameof(leaderTransformationHelper));
            Guard.ThrowIf.Argument.IsNull(leaderFamilyPropertyAccessFacade, nameof(leaderFamilyPropertyAccessFacade));

            _instanceTransformationProvider = instanceTransformationProvider;
            _leaderTransformationHelper = leaderTransformationHelper;
            _leaderFamilyPropertyAccessFacade = leaderFamilyPropertyAccessFacade;
        }

        /// <summary>
        /// Binds the leader while keeping its current global positions, by reading them under the
        /// old binding and handing them to the overload below.
        /// </summary>
        public void BindLeaderPositionToProductInstance<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            LeaderPositionBindingKind bindingKind,
            ProductInstanceId productInstanceIdToBind) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            // Rejects an id whose IsValid flag is false, i.e. a default-constructed struct.
            Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceIdToBind.IsValid, nameof(productInstanceIdToBind));

            // This must run before the binding properties change, because GetGlobalPositions
            // resolves the instance transformation from the leader's currently bound instance id.
            var oldGlobalPositionParameters = GetGlobalPositions(readAccess, leaderFamily.Facade());

            BindLeaderPositionToProductInstance(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, oldGlobalPositionParameters);
        }

        /// <summary>
        /// Writes the new binding, then recomputes the local properties from the given global
        /// positions using the newly bound instance's transformation.
        /// </summary>
        public void BindLeaderPositionToProductInstance<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            LeaderPositionBindingKind bindingKind,
            ProductInstanceId productInstanceIdToBind,
            in LeaderPositionParameters globalPositionParameters) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            Guard.ThrowIf.Argument.IsStructNotInitialized(productInstanceIdToBind.IsValid, nameof(productInstanceIdToBind));

            // Binding goes first so that the stored binding and the position properties written
            // below describe the same instance.
            _leaderFamilyPropertyAccessFacade.SetBindingProperties(
                leaderFamily,
                new LeaderFamilyBindingProperties(productInstanceIdToBind, bindingKind));

            var cameraTransformation = GetCameraTransformation(leaderFamily);
            // This is the transformation of the instance being bound, not of any previously bound
            // one.
            var instanceTransformation = GetInstanceTransformation(readAccess, productInstanceIdToBind);

            SetLocalLeaderPositionParameters(
                leaderFamily,
                bindingKind,
                globalPositionParameters,
                instanceTransformation,
                cameraTransformation);
        }

        /// <summary>
        /// Stores a new binding kind and, for a bound leader, rewrites its local position
        /// properties under that kind.
        /// </summary>
        public void SetPositionBindingKind<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            LeaderPositionBindingKind newBindingKind) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            var leader = leaderFamily.Facade();
            var familyPropertiesSetter = leaderFamily.EditableFacade();
            // The kind is stored before the global positions are read below, so GetGlobalPositions
            // works with the leader after this property change.
            familyPropertiesSetter.SetProperty(leader => leader.PositionBindingKind, newBindingKind);

            // With no bound instance only the kind property changes; the position properties are
            // left as they are.
            if (leader.IdOfBoundProductInstance == ProductInstanceId.Empty)
            {
                return;
            }

            var oldGlobalPositionParameters = GetGlobalPositions(readAccess, leader);
            var cameraTransformation = GetCameraTransformation(leaderFamily);
            var instanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);
            // Read again through a fresh facade, so the value just written at the top of this
            // method is what the conversion uses.
            var bindingKind = leaderFamily.Facade().GetPositionBindingKind();

            SetLocalLeaderPositionParameters(
                leaderFamily,
                bindingKind,
                oldGlobalPositionParameters,
                instanceTransformation,
                cameraTransformation);
        }

        /// <summary>
        /// Converts caller-supplied global positions into local properties under the leader's
        /// existing binding kind and bound instance; an unbound leader gets the identity instance
        /// transformation.
        /// </summary>
        public void SetGlobalPositions<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            in LeaderPositionParameters globalPositionParameters) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            var leader = leaderFamily.Facade();
            var bindingKind = leader.GetPositionBindingKind();
            var globalPositionParametersRef = globalPositionParameters;
            var instanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);
            var cameraTransformation = GetCameraTransformation(leaderFamily);

            SetLocalLeaderPositionParameters(leaderFamily, bindingKind, globalPositionParametersRef, instanceTransformation, cameraTransformation);
        }

        /// <summary>
        /// The helper computes global positions from the leader's stored properties using the
        /// instance transformation at the start of the operation and the model transformation.
        /// Those positions are then written back using the instance's current transformation. For
        /// example, if the instance has moved since the start, the difference between the two
        /// matrices determines how the leader's local properties change.
        /// </summary>
        public void TransformWholeLeader<TLeader>(
            IRepositoryReadAccess readAccess,
            TransformationMatrix initialBoundInstanceTransformation,
            PredefinedFamily<TLeader> leaderFamily,
            TransformationMatrix modelTransformation) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
            // Both matrices are reference-type TransformationMatrix values here, unlike the
            // TransformationMatrixStruct values used internally, so null is rejected explicitly.
            Guard.ThrowIf.Argument.IsNull(initialBoundInstanceTransformation, nameof(initialBoundInstanceTransformation));
            Guard.ThrowIf.Argument.IsNull(modelTransformation, nameof(modelTransformation));

            var leader = leaderFamily.Facade();

            var cameraTransformation = GetCameraTransformation(leaderFamily);
            var instanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);

            var globalPositionParameters = _leaderTransformationHelper.GetGlobalPositions(
                leader,
                initialBoundInstanceTransformation,
                modelTransformation,
                cameraTransformation);

            var bindingKind = leader.GetPositionBindingKind();

            SetLocalLeaderPositionParameters(leaderFamily, bindingKind, globalPositionParameters, instanceTransformation, cameraTransformation);
        }

        /// <summary>
        /// Returns the leader's global positions and the ids of the families they depend on: the
        /// bound instance's transformation dependencies, plus the isometric owner view, whose
        /// projection provides the camera transformation. An unbound leader with no isometric owner
        /// gets an empty list.
        /// </summary>
        public LeaderPositionParameters GetGlobalPositionsWithDependencies(
            IRepositoryReadAccess readAccess,
            ILeaderBase leader,
            out IReadOnlyList<FamilyId> dependencies)
        {
            Guard.ThrowIf.Argument.IsNull(leader, nameof(leader));
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            var leaderIdOfBoundProductInstance = leader.IdOfBoundProductInstance;

            // The list is mutated below, so the unbound case allocates a fresh one rather than
            // sharing an empty instance.
            List<FamilyId> familyDependenciesList =
                (leaderIdOfBoundProductInstance != ProductInstanceId.Empty)
                    ? _instanceTransformationProvider.GetProductInstanceTransformationDependenciesFamilyIds(
                        readAccess, leaderIdOfBoundProductInstance)
                    : new List<FamilyId>();

            // Only an isometric owner contributes a camera transformation, so only such an owner
            // becomes a dependency.
            if (TryGetIsometricOwnerViewParameters(readAccess, leader.FamilyId, out var isometricOwnerViewParameters))
            {
                familyDependenciesList.Add(isometricOwnerViewParameters.FamilyId);
            }

            dependencies = familyDependenciesList;
            return GetGlobalPositions(readAccess, leader);
        }

        /// <summary>
        /// Passes the method group that matches LeaderPositionParametersTransformer to
        /// TransformLeader; overload resolution picks it by the delegate's signature.
        /// </summary>
        public void TransformLeaderPosition<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            in SpaceVector modelShift) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            TransformLeader(readAccess, leaderFamily, in modelShift, TransformLeaderPosition);
        }

        /// <summary>
        /// Same pattern as TransformLeaderPosition, with the extension-line transformer supplied as
        /// the delegate.
        /// </summary>
        public void TransformExtensionLinePosition<TLeader>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<TLeader> leaderFamily,
            in SpaceVector modelShift) where TLeader : class, ILeaderBase
        {
            Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));

            TransformLeader(readAccess, leaderFamily, in modelShift, TransformExtensionLinePosition);
        }

        /// <summary>
        /// Uses the identity model transformation, so the result reflects the leader exactly as
        /// stored, with no extra model movement. The camera is looked up through read access by
        /// family id, which only needs an ILeaderBase and no PredefinedFamily.
        /// </summary>
        private LeaderPositionParameters GetGlobalPositions(IRepositoryReadAccess readAccess, ILeaderBase leader)
        {
            var boundInstanceTransformation = GetInstanceTransformation(readAccess, leader.IdOfBoundProductInstance);
            var modelTransformation = TransformationMatrixStruct.Identity;
            var cameraTransformation = GetCameraTransformation(readAccess, leader.FamilyId);

            return _leaderTransformationHelper.GetGlobalPositions(
                leader,
                boundInstanceTransformation,
                modelTransformation,
                cameraTransformation);
        }

        /// <summary>
        /// An empty id maps to identity, so an unbound leader's positions are converted with only
        /// the camera transformation applied.
        /// </summary>
        private TransformationMatrixStruct GetInstanceTransformation(
            IRepositoryReadAccess readAccess,
            ProductInstanceId productInstanceId)
        {
            return (productInstanceId != ProductInstanceId.Empty)
                ? _instanceTransformationProvider.GetProductInstanceTransformation(readAccess, productInstanceId)
                : TransformationMatrixStruct.Identity;
        }

        /// <summary>
        /// Resolves the owner from the PredefinedFamily itself; without an owner the camera
        /// transformation is identity.
        /// </summary>
        private static TransformationMatrixStruct GetCameraTransformation<TLeader>(PredefinedFamily<TLeader> leader)
            where TLeader : class, ILeaderBase
        {
            if (!leader.TryGetFamilyOwner(out var familyOwnerView))
            {
                return TransformationMatrixStruct.Identity;
            }

            return GetCameraTransformation(familyOwnerView.AsProductView().AsReadOnly());
        }

        /// <summary>
        /// An owner view without isometric DWG parameters has no projection, so identity is
        /// returned.
        /// </summary>
        private static TransformationMatrixStruct GetCameraTransformation(IReadOnlyProductView leaderOwner)
        {
            if (!leaderOwner.TryGetPredefinedFacade<IIsometricDwgViewParameters>(out var isometricViewParameters))
            {
                return TransformationMatrixStruct.Identity;
            }

            return isometricViewParameters.ProjectionTransformationMatrix.Matrix;
        }

        /// <summary>
        /// Same result as the PredefinedFamily overload, but resolves the owner through read access
        /// from a family id.
        /// </summary>
        private static TransformationMatrixStruct GetCameraTransformation(
            IRepositoryReadAccess readAccess,
            FamilyId leaderFamilyId)
        {
            if (!TryGetIsometricOwnerViewParameters(readAccess, leaderFamilyId, out var isometricViewParameters))
            {
                return TransformationMatrixStruct.Identity;
            }

            return isometricViewParameters.ProjectionTransformationMatrix.Matrix;
        }

        /// <summary>
        /// Returns false either when the leader has no owner view or when that view lacks the
        /// isometric facade; the out value is non-null only on true.
        /// </summary>
        private static bool TryGetIsometricOwnerViewParameters(
            IRepositoryReadAccess readAccess,
            FamilyId leaderFamilyId,
            [MaybeNullWhen(false)] out IIsometricDwgViewParameters? isometricViewParameters)
        {
            if (!readAccess.TryGetFamilyOwner(leaderFamilyId, out var familyOwnerView))
            {
                isometricViewParameters = null;
                return false;
            }

            return familyOwnerView.AsProductView().TryGetPredefinedFacade(out isometricViewParameters);
        }

        /// <summary>
        /// Shared final step of every writing operation here: the helper converts the global
        /// positions into local properties, and the facade stores them on the family.
        /// </summary>
        private void SetLocalLeaderPositionParameters<T>(
            PredefinedFamily<T> leaderFamily,
            in LeaderPositionBindingKind leaderPositionBindingKind,
            in LeaderPositionParameters globalPositionParameters,
            in TransformationMatrixStruct boundInstanceTransformation,
            in TransformationMatrixStruct cameraTransformation) where T : class, ILeaderBase
        {
            var leaderFamilyPositionProperties =
                _leaderTransformationHelper.ConvertGlobalLeaderPositionsToPositionsProperties(
                    leaderPositionBindingKind,
                    globalPositionParameters,
                    boundInstanceTransformation,
                    cameraTransformation);

            _leaderFamilyPropertyAccessFacade.SetPositionProperties(leaderFamily, leaderFamilyPositionProperties);
        }

        /// <summary>
        /// The explicit interface implementations forward to the public generic methods; the type
        /// constraints come from the interface declaration.
        /// </summary>
        void IConcurrentLeaderTransformer.BindLeaderPositionToProductInstance<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            LeaderPositionBindingKind bindingKind,
            ProductInstanceId productInstanceIdToBind,
            in LeaderPositionParameters globalPositionParameters)
        {
            BindLeaderPositionToProductInstance(readAccess, leaderFamily, bindingKind, productInstanceIdToBind, globalPositionParameters);
        }

        void IConcurrentLeaderTransformer.SetGlobalPositions<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            in LeaderPositionParameters globalPositionParameters)
        {
            SetGlobalPositions(readAccess, leaderFamily, globalPositionParameters);
        }

        void IConcurrentLeaderTransformer.TransformLeaderPosition<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            in SpaceVector modelShift)
        {
            TransformLeaderPosition(readAccess, leaderFamily, modelShift);
        }

        void IConcurrentLeaderTransformer.TransformExtensionLinePosition<T>(
            IRepositoryReadAccess readAccess,
            PredefinedFamily<T> leaderFamily,
            in SpaceVector modelShift)
        {
            TransformExtensionLinePosition(readAccess, leaderFamily, modelShift);
        }

        /// <summary>
        /// Signature of the per-part transformers passed to TransformLeader: old parameters, model
        /// shift and the owner view's show-projection flag produce new parameters.
        /// </summary>
        private delegate LeaderPositionParameters LeaderPositionParametersTransformer(
            in LeaderPositionParameters oldParameters,
            in SpaceVector shift,
            bool showProjection);

        /// <summary>
        /// Separates a 3D shift into its planar part and height; for example a shift of (1, 2, 3)
        /// gives XyShift (1, 2) and ZShift 3.
        /// </summary>
        private static (Position2D XyShift, Meter ZShift) SplitShift(in SpaceVector shift) =>
            (new Position2D(shift.X, shift.Y), shift.Z);

        /// <summary>
        /// False when the view has no space DWG parameters, so a view without that facade is
        /// treated as not showing the projection.
        /// </summary>
        private static bool GetShowProjection(IReadOnlyProductView view)
        {
            return view.TryGetPredefinedFacade(out ISpaceDwgViewParameters? spaceDwgViewParameters) &&
                   spaceDwgViewParameters.ShowProjection;
        }

        /// <summary>
        /// Gives the leader's owner as a read-only product view; false with a null out value when
        /// the family has no owner.
        /// </summary>
        private static bool TryGetOwnerView<TLeader>(
            PredefinedFamily<TLeader> leaderFamily,
            [MaybeNullWhen(false)] out IReadOnlyProductView productView) where TLeader : class, ILeaderBase
        {
            if (leaderFamily.TryGetFamilyOwner(out var familyOwnerView))
            {
                productView = familyOwnerView.AsProductView().AsReadOnly();
                return true;
            }

            productView = null;
            return false;
        }
    }
}
