/*
 * Supplies the property-grid editors for ProjectionTransformationMatrix values. IsSupport claims
 * only that exact type. The two Resolve methods ignore their arguments and hand off to GetEditor
 * or GetReadOnlyEditor, which return a ProjectionTransformationMatrixEditor or a TextBlockEditor
 * over a ProjectionTransformationMatrixConverter. Both receive the same three inputs: the
 * Projections table pairing ten preset camera directions with fixed matrices, the
 * CustomIsometricView direction kept outside that table, and the shared localized converter for
 * CameraDirection. Each preset matrix comes from its own method, built from a zero position and
 * three Vector3 values.
 */
using System.Collections.Generic;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Attributes;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation.Editors;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Extensions;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using static Eldeza.CommonValueObjects.Editors.CameraDirection;

namespace Eldeza.CommonValueObjects.Editors.Resolvers
{
    [EditorResolver]
    public sealed class ProjectionTransformationMatrixEditorResolver : IEditorResolver
    {
        /// <summary>
        /// Static, so one instance serves every editor and converter this class builds; it is made
        /// for the CameraDirection enum, which is the key type of Projections.
        /// </summary>
        private static readonly LocalizedEnumConverter Converter = new LocalizedEnumConverter(typeof(CameraDirection));

        /// <summary>
        /// Throws through Guard on a null type; otherwise uses exact equality, so any other type,
        /// derived or not, returns false.
        /// </summary>
        public bool IsSupport(System.Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            return type == typeof(ProjectionTransformationMatrix);
        }

        public ITypeEditor ResolveEditor(System.Type type, IPropertyDescription propertyDescription)
        {
            return GetEditor();
        }

        public ITypeEditor ResolveReadOnlyEditor(System.Type type, IPropertyDescription propertyDescription)
        {
            return GetReadOnlyEditor();
        }

        /// <summary>
        /// Builds a new converter and TextBlockEditor per call, and reading Projections here runs
        /// all ten projection methods again.
        /// </summary>
        private static ITypeEditor GetReadOnlyEditor()
        {
            var converter =
                new ProjectionTransformationMatrixConverter(Projections, CustomIsometricView, Converter);

            var editor = new TextBlockEditor(
                converter);

            return editor;
        }

        /// <summary>
        /// Returns a new editor per call, with a freshly built Projections list; only Converter is
        /// shared between calls.
        /// </summary>
        private static ITypeEditor GetEditor()
        {
            var editor = new ProjectionTransformationMatrixEditor(Projections, CustomIsometricView, Converter);

            return editor;
        }

        /// <summary>
        /// Expression-bodied, so each read creates a new list and new matrices instead of caching
        /// them. The order is the six axis views, then the four isometric ones (SE, SW, NE, NW).
        /// Each direction appears once, and CustomIsometricView is left out and passed separately.
        /// </summary>
        private static ConstantList<KeyValuePair<CameraDirection, ProjectionTransformationMatrix>> Projections =>
            ConstantList.Create(
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(TopView,
                    TopViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(BottomView,
                    BottomViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(LeftView,
                    LeftViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(RightView,
                    RightViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(FrontView,
                    FrontViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(BackView,
                    BackViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(SEIsometricView,
                    SEIsometricViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(SWIsometricView,
                    SWIsometricViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(NEIsometricView,
                    NEIsometricViewProjection()),
                new KeyValuePair<CameraDirection, ProjectionTransformationMatrix>(NWIsometricView,
                    NWIsometricViewProjection()));


        /// <summary>
        /// Each Vector3 has a single 1 in its own slot, x, y and z in turn; as in every method
        /// here, the position is Position3D.Zero.
        /// </summary>
        private static ProjectionTransformationMatrix TopViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(1, 0, 0);
            var expr1 = new Vector3(0, 1, 0);
            var expr2 = new Vector3(0, 0, 1);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// This is the top view with its first and third vectors negated; the second stays (0,1,0).
        /// </summary>
        private static ProjectionTransformationMatrix BottomViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(-1, 0, 0);
            var expr1 = new Vector3(0, 1, 0);
            var expr2 = new Vector3(0, 0, -1);

            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// As in all six axis views, each vector has exactly one nonzero entry of magnitude 1: here
        /// (0,0,-1), (-1,0,0) and (0,1,0).
        /// </summary>
        private static ProjectionTransformationMatrix LeftViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(0, 0, -1);
            var expr1 = new Vector3(-1, 0, 0);
            var expr2 = new Vector3(0, 1, 0);

            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// These are the left view's first two vectors negated, (0,0,1) and (1,0,0); the third is
        /// the same.
        /// </summary>
        private static ProjectionTransformationMatrix RightViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(0, 0, 1);
            var expr1 = new Vector3(1, 0, 0);
            var expr2 = new Vector3(0, 1, 0);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// Shares the third vector (0,1,0) with the left, right and back views.
        /// </summary>
        private static ProjectionTransformationMatrix FrontViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(1, 0, 0);
            var expr1 = new Vector3(0, 0, -1);
            var expr2 = new Vector3(0, 1, 0);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// These are the front view's first two vectors negated: (-1,0,0) and (0,0,1).
        /// </summary>
        private static ProjectionTransformationMatrix BackViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(-1, 0, 0);
            var expr1 = new Vector3(0, 0, 1);
            var expr2 = new Vector3(0, 1, 0);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// The unsuffixed literals are doubles, so only about 15 to 17 significant digits take
        /// effect. Each vector's squared entries sum to about 1, e.g. 0.7071² + 0.4082² + 0.5774² ≈
        /// 0.5 + 0.1667 + 0.3333.
        /// </summary>
        private static ProjectionTransformationMatrix SEIsometricViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(0.707106781186547524400844362105, -0.408248290463863016366214012493,
                0.577350269189625764509148780502);
            var expr1 = new Vector3(0.707106781186547686038702626294, 0.408248290463862905343789465817,
                -0.577350269189625764509148780502);
            var expr2 = new Vector3(0, 0.816496580927726032732428024986, 0.577350269189625764509148780502);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// Compared with the SE view, the first vector's second and third entries and the second
        /// vector's first entry change sign; the third vector is the same.
        /// </summary>
        private static ProjectionTransformationMatrix SWIsometricViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(0.707106781186547524400844362105, 0.408248290463863016366214012493,
                -0.577350269189625764509148780502);
            var expr1 = new Vector3(-0.707106781186547686038702626294, 0.408248290463862905343789465817,
                -0.577350269189625764509148780502);
            var expr2 = new Vector3(0, 0.816496580927726032732428024986, 0.577350269189625764509148780502);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// Its literals differ from the SE and SW ones in trailing digits as well as in sign, for
        /// example z of the third vector, so NE and NW need not be exact sign flips of SE and SW.
        /// </summary>
        private static ProjectionTransformationMatrix NEIsometricViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(-0.707106781186547524400844362105, -0.408248290463863183799661571924,
                0.577350269189625764509148780502);
            var expr1 = new Vector3(0.707106781186547797061214899495, -0.408248290463863127233968227808,
                0.577350269189625653486723783816);
            var expr2 = new Vector3(0, 0.816496580927726143177092460447, 0.577350269189626097575460330422);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }

        /// <summary>
        /// Compared with NE, the same sign changes that turn SE into SW apply here; the third
        /// vector is shared.
        /// </summary>
        private static ProjectionTransformationMatrix NWIsometricViewProjection()
        {
            var position = Position3D.Zero;
            var expr0 = new Vector3(-0.707106781186547524400844362105, 0.408248290463863183799661571924,
                -0.577350269189625764509148780502);
            var expr1 = new Vector3(-0.707106781186547797061214899495, -0.408248290463863127233968227808,
                0.577350269189625653486723783816);
            var expr2 = new Vector3(0, 0.816496580927726143177092460447, 0.577350269189626097575460330422);
            return
                new ProjectionTransformationMatrix(
                    new TransformationMatrixStruct(in position, in expr0, in expr1, in expr2));
        }
    }
}
