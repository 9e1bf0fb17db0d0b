namespace Eldeza.CadProjectDemo.Commands.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл ресурсов .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadProjectDemo.Commands.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string NoChangeToRedo {
            get {
                string res = ResourceManager.GetString("NoChangeToRedo", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoChangeToRedo is null"); // never happens
                return res;
            }
        }
        
        public static string NoChangeToUndo {
            get {
                string res = ResourceManager.GetString("NoChangeToUndo", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoChangeToUndo is null"); // never happens
                return res;
            }
        }
        
        public static string XoYProjection {
            get {
                string res = ResourceManager.GetString("XoYProjection", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string XoYProjection is null"); // never happens
                return res;
            }
        }
        
        public static string Pos__N {
            get {
                string res = ResourceManager.GetString("Pos__N", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Pos__N is null"); // never happens
                return res;
            }
        }
        
        public static string MeshFilesFilter {
            get {
                string res = ResourceManager.GetString("MeshFilesFilter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string MeshFilesFilter is null"); // never happens
                return res;
            }
        }
        
        public static string Equipment3DView {
            get {
                string res = ResourceManager.GetString("Equipment3DView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Equipment3DView is null"); // never happens
                return res;
            }
        }
        
        public static string SelectInsertionPoint {
            get {
                string res = ResourceManager.GetString("SelectInsertionPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectInsertionPoint is null"); // never happens
                return res;
            }
        }
        
        public static string SelectBasePointOr {
            get {
                string res = ResourceManager.GetString("SelectBasePointOr", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectBasePointOr is null"); // never happens
                return res;
            }
        }
        
        public static string SelectSecondPoint {
            get {
                string res = ResourceManager.GetString("SelectSecondPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectSecondPoint is null"); // never happens
                return res;
            }
        }
        
        public static string SelectThirdPoint {
            get {
                string res = ResourceManager.GetString("SelectThirdPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectThirdPoint is null"); // never happens
                return res;
            }
        }
        
        public static string AddNewProductInstance {
            get {
                string res = ResourceManager.GetString("AddNewProductInstance", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddNewProductInstance is null"); // never happens
                return res;
            }
        }
        
        public static string Error {
            get {
                string res = ResourceManager.GetString("Error", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Error is null"); // never happens
                return res;
            }
        }
        
        public static string IfcFilesFilter {
            get {
                string res = ResourceManager.GetString("IfcFilesFilter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string IfcFilesFilter is null"); // never happens
                return res;
            }
        }
        
        public static string StepFilesFilter {
            get {
                string res = ResourceManager.GetString("StepFilesFilter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string StepFilesFilter is null"); // never happens
                return res;
            }
        }
        
        public static string RectConnectionPoint {
            get {
                string res = ResourceManager.GetString("RectConnectionPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RectConnectionPoint is null"); // never happens
                return res;
            }
        }
        
        public static string AddRectConnectionPoint {
            get {
                string res = ResourceManager.GetString("AddRectConnectionPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddRectConnectionPoint is null"); // never happens
                return res;
            }
        }
        
        public static string ImportGraphic {
            get {
                string res = ResourceManager.GetString("ImportGraphic", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportGraphic is null"); // never happens
                return res;
            }
        }
        
        public static string ImportResultIsEmpty {
            get {
                string res = ResourceManager.GetString("ImportResultIsEmpty", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportResultIsEmpty is null"); // never happens
                return res;
            }
        }
        
        public static string ReplaceGraphicWithImported {
            get {
                string res = ResourceManager.GetString("ReplaceGraphicWithImported", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ReplaceGraphicWithImported is null"); // never happens
                return res;
            }
        }
        
        public static string From3DSFilesFilter {
            get {
                string res = ResourceManager.GetString("From3DSFilesFilter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string From3DSFilesFilter is null"); // never happens
                return res;
            }
        }
        
        public static string PipeDuct {
            get {
                string res = ResourceManager.GetString("PipeDuct", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PipeDuct is null"); // never happens
                return res;
            }
        }
        
        public static string SelectEndPoint {
            get {
                string res = ResourceManager.GetString("SelectEndPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectEndPoint is null"); // never happens
                return res;
            }
        }
        
        public static string SelectStartPoint {
            get {
                string res = ResourceManager.GetString("SelectStartPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectStartPoint is null"); // never happens
                return res;
            }
        }
        
        public static string DwgFilesFilter {
            get {
                string res = ResourceManager.GetString("DwgFilesFilter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string DwgFilesFilter is null"); // never happens
                return res;
            }
        }
        
        public static string PipeAngle {
            get {
                string res = ResourceManager.GetString("PipeAngle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PipeAngle is null"); // never happens
                return res;
            }
        }
        
        public static string Axis {
            get {
                string res = ResourceManager.GetString("Axis", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Axis is null"); // never happens
                return res;
            }
        }
        
        public static string AddPipe {
            get {
                string res = ResourceManager.GetString("AddPipe", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddPipe is null"); // never happens
                return res;
            }
        }
        
        public static string SelectPipe {
            get {
                string res = ResourceManager.GetString("SelectPipe", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectPipe is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToBuildCircleByThisPoints {
            get {
                string res = ResourceManager.GetString("UnableToBuildCircleByThisPoints", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToBuildCircleByThisPoints is null"); // never happens
                return res;
            }
        }
        
        public static string Angle {
            get {
                string res = ResourceManager.GetString("Angle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Angle is null"); // never happens
                return res;
            }
        }
        
        public static string SelectConnectionPoint {
            get {
                string res = ResourceManager.GetString("SelectConnectionPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectConnectionPoint is null"); // never happens
                return res;
            }
        }
        
        public static string RotateAroundAlongConnectionAxis {
            get {
                string res = ResourceManager.GetString("RotateAroundAlongConnectionAxis", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RotateAroundAlongConnectionAxis is null"); // never happens
                return res;
            }
        }
        
        public static string SetPipeSegmentReference {
            get {
                string res = ResourceManager.GetString("SetPipeSegmentReference", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SetPipeSegmentReference is null"); // never happens
                return res;
            }
        }
        
        public static string AddCircularConnectionPoint {
            get {
                string res = ResourceManager.GetString("AddCircularConnectionPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddCircularConnectionPoint is null"); // never happens
                return res;
            }
        }
        
        public static string ImportModelFromIFC {
            get {
                string res = ResourceManager.GetString("ImportModelFromIFC", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportModelFromIFC is null"); // never happens
                return res;
            }
        }
        
        public static string SelectEntities {
            get {
                string res = ResourceManager.GetString("SelectEntities", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectEntities is null"); // never happens
                return res;
            }
        }
        
        public static string SelectEntity {
            get {
                string res = ResourceManager.GetString("SelectEntity", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectEntity is null"); // never happens
                return res;
            }
        }
        
        public static string ExtractMeshFromEntities {
            get {
                string res = ResourceManager.GetString("ExtractMeshFromEntities", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ExtractMeshFromEntities is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToOpenDWG {
            get {
                string res = ResourceManager.GetString("FailedToOpenDWG", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToOpenDWG is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToShowProduct {
            get {
                string res = ResourceManager.GetString("FailedToShowProduct", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToShowProduct is null"); // never happens
                return res;
            }
        }
        
        public static string AddConnectionPoint {
            get {
                string res = ResourceManager.GetString("AddConnectionPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddConnectionPoint is null"); // never happens
                return res;
            }
        }
        
        public static string AddCirclePipeAngle {
            get {
                string res = ResourceManager.GetString("AddCirclePipeAngle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddCirclePipeAngle is null"); // never happens
                return res;
            }
        }
        
        public static string AddCircleProfile {
            get {
                string res = ResourceManager.GetString("AddCircleProfile", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddCircleProfile is null"); // never happens
                return res;
            }
        }
        
        public static string AddField {
            get {
                string res = ResourceManager.GetString("AddField", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddField is null"); // never happens
                return res;
            }
        }
        
        public static string AddGripPoint {
            get {
                string res = ResourceManager.GetString("AddGripPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddGripPoint is null"); // never happens
                return res;
            }
        }
        
        public static string AddIncutToTrace {
            get {
                string res = ResourceManager.GetString("AddIncutToTrace", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddIncutToTrace is null"); // never happens
                return res;
            }
        }
        
        public static string AddPipeAdapter {
            get {
                string res = ResourceManager.GetString("AddPipeAdapter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddPipeAdapter is null"); // never happens
                return res;
            }
        }
        
        public static string AddRectPipeAngle {
            get {
                string res = ResourceManager.GetString("AddRectPipeAngle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddRectPipeAngle is null"); // never happens
                return res;
            }
        }
        
        public static string AddRectProfile {
            get {
                string res = ResourceManager.GetString("AddRectProfile", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddRectProfile is null"); // never happens
                return res;
            }
        }
        
        public static string AddSphere {
            get {
                string res = ResourceManager.GetString("AddSphere", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddSphere is null"); // never happens
                return res;
            }
        }
        
        public static string AddSquare {
            get {
                string res = ResourceManager.GetString("AddSquare", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddSquare is null"); // never happens
                return res;
            }
        }
        
        public static string Redo {
            get {
                string res = ResourceManager.GetString("Redo", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Redo is null"); // never happens
                return res;
            }
        }
        
        public static string Undo {
            get {
                string res = ResourceManager.GetString("Undo", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Undo is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToLoadStep {
            get {
                string res = ResourceManager.GetString("FailedToLoadStep", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToLoadStep is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToLoad3ds {
            get {
                string res = ResourceManager.GetString("FailedToLoad3ds", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToLoad3ds is null"); // never happens
                return res;
            }
        }

        public static string FailedToLoadIfc(object details) {
            global::Guard.ThrowIf.Argument.IsNull(details, nameof(details));

            var templateString = ResourceManager.GetString("FailedToLoadIfc", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string FailedToLoadIfc is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"details", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), details);
        }

        public static string IfcFileNotFound {
            get {
                string res = ResourceManager.GetString("IfcFileNotFound", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string IfcFileNotFound is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToImportIfcModel {
            get {
                string res = ResourceManager.GetString("FailedToImportIfcModel", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToImportIfcModel is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToUpdateIfcModel {
            get {
                string res = ResourceManager.GetString("FailedToUpdateIfcModel", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToUpdateIfcModel is null"); // never happens
                return res;
            }
        }
        
        public static string UpdateIfcModelInvalidGuid {
            get {
                string res = ResourceManager.GetString("UpdateIfcModelInvalidGuid", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UpdateIfcModelInvalidGuid is null"); // never happens
                return res;
            }
        }
        
        public static string UpdateIfcModelGuidMismatch {
            get {
                string res = ResourceManager.GetString("UpdateIfcModelGuidMismatch", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UpdateIfcModelGuidMismatch is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToLoadMesh {
            get {
                string res = ResourceManager.GetString("FailedToLoadMesh", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToLoadMesh is null"); // never happens
                return res;
            }
        }
        
        public static string ImportToProject {
            get {
                string res = ResourceManager.GetString("ImportToProject", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportToProject is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToLoadDWG {
            get {
                string res = ResourceManager.GetString("FailedToLoadDWG", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToLoadDWG is null"); // never happens
                return res;
            }
        }
        
        public static string SelectObject {
            get {
                string res = ResourceManager.GetString("SelectObject", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectObject is null"); // never happens
                return res;
            }
        }
        
        public static string CommandCanceled {
            get {
                string res = ResourceManager.GetString("CommandCanceled", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CommandCanceled is null"); // never happens
                return res;
            }
        }
        
        public static string EditOptions {
            get {
                string res = ResourceManager.GetString("EditOptions", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EditOptions is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToBuildRectByThisPoints {
            get {
                string res = ResourceManager.GetString("UnableToBuildRectByThisPoints", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToBuildRectByThisPoints is null"); // never happens
                return res;
            }
        }
        
        public static string SelectExtensionLinePoint {
            get {
                string res = ResourceManager.GetString("SelectExtensionLinePoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectExtensionLinePoint is null"); // never happens
                return res;
            }
        }
        
        public static string SelectLeaderPoint {
            get {
                string res = ResourceManager.GetString("SelectLeaderPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectLeaderPoint is null"); // never happens
                return res;
            }
        }
        
        public static string SelectObjectsToAttachGraphicSymbol {
            get {
                string res = ResourceManager.GetString("SelectObjectsToAttachGraphicSymbol", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectObjectsToAttachGraphicSymbol is null"); // never happens
                return res;
            }
        }
        
        public static string SelectObjectToReplaceGraphicSymbol {
            get {
                string res = ResourceManager.GetString("SelectObjectToReplaceGraphicSymbol", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectObjectToReplaceGraphicSymbol is null"); // never happens
                return res;
            }
        }
        
        public static string GraphicSymbolProperties {
            get {
                string res = ResourceManager.GetString("GraphicSymbolProperties", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string GraphicSymbolProperties is null"); // never happens
                return res;
            }
        }
        
        public static string AddTraceAxis {
            get {
                string res = ResourceManager.GetString("AddTraceAxis", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddTraceAxis is null"); // never happens
                return res;
            }
        }
        
        public static string CannotAddAxis(object reason) {
            global::Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));

            var templateString = ResourceManager.GetString("CannotAddAxis", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string CannotAddAxis is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"reason", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), reason);
        }

        public static string RepeatAlongAxisEditor {
            get {
                string res = ResourceManager.GetString("RepeatAlongAxisEditor", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RepeatAlongAxisEditor is null"); // never happens
                return res;
            }
        }
        
        public static string SelectOneOrMoreObjects {
            get {
                string res = ResourceManager.GetString("SelectOneOrMoreObjects", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectOneOrMoreObjects is null"); // never happens
                return res;
            }
        }
        
        public static string ExactlyOneObjectMustBeSelected {
            get {
                string res = ResourceManager.GetString("ExactlyOneObjectMustBeSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ExactlyOneObjectMustBeSelected is null"); // never happens
                return res;
            }
        }
        
        public static string ObjectWithGraphicSymbolMustBeSelected {
            get {
                string res = ResourceManager.GetString("ObjectWithGraphicSymbolMustBeSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ObjectWithGraphicSymbolMustBeSelected is null"); // never happens
                return res;
            }
        }
        
        public static string SelectedObjectMustBeGraphicSymbol {
            get {
                string res = ResourceManager.GetString("SelectedObjectMustBeGraphicSymbol", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectedObjectMustBeGraphicSymbol is null"); // never happens
                return res;
            }
        }
        
        public static string SelectGraphicSymbolsToRemove {
            get {
                string res = ResourceManager.GetString("SelectGraphicSymbolsToRemove", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectGraphicSymbolsToRemove is null"); // never happens
                return res;
            }
        }
        
        public static string SelectGraphicSymbolsToReplace {
            get {
                string res = ResourceManager.GetString("SelectGraphicSymbolsToReplace", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectGraphicSymbolsToReplace is null"); // never happens
                return res;
            }
        }
        
        public static string SelectGraphicSymbols {
            get {
                string res = ResourceManager.GetString("SelectGraphicSymbols", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectGraphicSymbols is null"); // never happens
                return res;
            }
        }
        
        public static string AddGraphicSymbol {
            get {
                string res = ResourceManager.GetString("AddGraphicSymbol", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddGraphicSymbol is null"); // never happens
                return res;
            }
        }
        
        public static string SelectLeader {
            get {
                string res = ResourceManager.GetString("SelectLeader", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectLeader is null"); // never happens
                return res;
            }
        }
        
        public static string SelectLeaders {
            get {
                string res = ResourceManager.GetString("SelectLeaders", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectLeaders is null"); // never happens
                return res;
            }
        }
        
        public static string SelectLeadersOrGraphicSymbols {
            get {
                string res = ResourceManager.GetString("SelectLeadersOrGraphicSymbols", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectLeadersOrGraphicSymbols is null"); // never happens
                return res;
            }
        }
        
        public static string SelectObjectToBindPositionWith {
            get {
                string res = ResourceManager.GetString("SelectObjectToBindPositionWith", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectObjectToBindPositionWith is null"); // never happens
                return res;
            }
        }
        
        public static string LeaderMustBeSelected {
            get {
                string res = ResourceManager.GetString("LeaderMustBeSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LeaderMustBeSelected is null"); // never happens
                return res;
            }
        }
        
        public static string LeaderOrGraphicSymbolMustBeSelected {
            get {
                string res = ResourceManager.GetString("LeaderOrGraphicSymbolMustBeSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LeaderOrGraphicSymbolMustBeSelected is null"); // never happens
                return res;
            }
        }
        
        public static string ProductInstanceMustBeSelected {
            get {
                string res = ResourceManager.GetString("ProductInstanceMustBeSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ProductInstanceMustBeSelected is null"); // never happens
                return res;
            }
        }
        
        public static string CircleBy3Point {
            get {
                string res = ResourceManager.GetString("CircleBy3Point", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CircleBy3Point is null"); // never happens
                return res;
            }
        }
        
        public static string CircleBy3PointsKey {
            get {
                string res = ResourceManager.GetString("CircleBy3PointsKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CircleBy3PointsKey is null"); // never happens
                return res;
            }
        }
        
        public static string EllipseByAxisAndHalfAxis {
            get {
                string res = ResourceManager.GetString("EllipseByAxisAndHalfAxis", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EllipseByAxisAndHalfAxis is null"); // never happens
                return res;
            }
        }
        
        public static string EllipseByAxisKey {
            get {
                string res = ResourceManager.GetString("EllipseByAxisKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EllipseByAxisKey is null"); // never happens
                return res;
            }
        }
        
        public static string EllipseByCenterAndHalfAxis {
            get {
                string res = ResourceManager.GetString("EllipseByCenterAndHalfAxis", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EllipseByCenterAndHalfAxis is null"); // never happens
                return res;
            }
        }
        
        public static string EllipseByCenterKey {
            get {
                string res = ResourceManager.GetString("EllipseByCenterKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EllipseByCenterKey is null"); // never happens
                return res;
            }
        }
        
        public static string NoConnectionPointSelected {
            get {
                string res = ResourceManager.GetString("NoConnectionPointSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoConnectionPointSelected is null"); // never happens
                return res;
            }
        }
        
        public static string RectangleBy3Points {
            get {
                string res = ResourceManager.GetString("RectangleBy3Points", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RectangleBy3Points is null"); // never happens
                return res;
            }
        }
        
        public static string RectangleKey {
            get {
                string res = ResourceManager.GetString("RectangleKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RectangleKey is null"); // never happens
                return res;
            }
        }
        
        public static string SelectEllipseAxisPoint(object axisPointIndex) {
            global::Guard.ThrowIf.Argument.IsNull(axisPointIndex, nameof(axisPointIndex));

            var templateString = ResourceManager.GetString("SelectEllipseAxisPoint", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string SelectEllipseAxisPoint is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"axisPointIndex", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), axisPointIndex);
        }

        public static string SelectEllipseCenter {
            get {
                string res = ResourceManager.GetString("SelectEllipseCenter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectEllipseCenter is null"); // never happens
                return res;
            }
        }
        
        public static string SelectHalfAxisPoint(object halfAxisIndex) {
            global::Guard.ThrowIf.Argument.IsNull(halfAxisIndex, nameof(halfAxisIndex));

            var templateString = ResourceManager.GetString("SelectHalfAxisPoint", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string SelectHalfAxisPoint is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"halfAxisIndex", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), halfAxisIndex);
        }

        public static string UnableToBuildConnectionPointByThisPoints {
            get {
                string res = ResourceManager.GetString("UnableToBuildConnectionPointByThisPoints", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToBuildConnectionPointByThisPoints is null"); // never happens
                return res;
            }
        }
        
        public static string LineKey {
            get {
                string res = ResourceManager.GetString("LineKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LineKey is null"); // never happens
                return res;
            }
        }
        
        public static string ArcKey {
            get {
                string res = ResourceManager.GetString("ArcKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ArcKey is null"); // never happens
                return res;
            }
        }
        
        public static string Line {
            get {
                string res = ResourceManager.GetString("Line", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Line is null"); // never happens
                return res;
            }
        }
        
        public static string Arc {
            get {
                string res = ResourceManager.GetString("Arc", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Arc is null"); // never happens
                return res;
            }
        }
        
        public static string Move {
            get {
                string res = ResourceManager.GetString("Move", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Move is null"); // never happens
                return res;
            }
        }
        
        public static string MoveKey {
            get {
                string res = ResourceManager.GetString("MoveKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string MoveKey is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyStartPointOfLineOr {
            get {
                string res = ResourceManager.GetString("SpecifyStartPointOfLineOr", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyStartPointOfLineOr is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyEndPointOfLine {
            get {
                string res = ResourceManager.GetString("SpecifyEndPointOfLine", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyEndPointOfLine is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyStartPointOfArcOr {
            get {
                string res = ResourceManager.GetString("SpecifyStartPointOfArcOr", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyStartPointOfArcOr is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifySecondPointOfArc {
            get {
                string res = ResourceManager.GetString("SpecifySecondPointOfArc", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifySecondPointOfArc is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyEndPointOfArc {
            get {
                string res = ResourceManager.GetString("SpecifyEndPointOfArc", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyEndPointOfArc is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToAttachGraphicSymbolToSomeSelectedObjects {
            get {
                string res = ResourceManager.GetString("UnableToAttachGraphicSymbolToSomeSelectedObjects", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToAttachGraphicSymbolToSomeSelectedObjects is null"); // never happens
                return res;
            }
        }
        
        public static string CircleByPoint {
            get {
                string res = ResourceManager.GetString("CircleByPoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CircleByPoint is null"); // never happens
                return res;
            }
        }
        
        public static string CircleByPointKey {
            get {
                string res = ResourceManager.GetString("CircleByPointKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CircleByPointKey is null"); // never happens
                return res;
            }
        }
        
        public static string Or {
            get {
                string res = ResourceManager.GetString("Or", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Or is null"); // never happens
                return res;
            }
        }
        
        public static string SelectFirstCirclePoint {
            get {
                string res = ResourceManager.GetString("SelectFirstCirclePoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectFirstCirclePoint is null"); // never happens
                return res;
            }
        }
        
        public static string SelectFirstRectanglePoint {
            get {
                string res = ResourceManager.GetString("SelectFirstRectanglePoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectFirstRectanglePoint is null"); // never happens
                return res;
            }
        }
        
        public static string MultilineLeader {
            get {
                string res = ResourceManager.GetString("MultilineLeader", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string MultilineLeader is null"); // never happens
                return res;
            }
        }
        
        public static string MultilineLeaderKey {
            get {
                string res = ResourceManager.GetString("MultilineLeaderKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string MultilineLeaderKey is null"); // never happens
                return res;
            }
        }
        
        public static string SimpleLeader {
            get {
                string res = ResourceManager.GetString("SimpleLeader", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SimpleLeader is null"); // never happens
                return res;
            }
        }
        
        public static string SimpleLeaderKey {
            get {
                string res = ResourceManager.GetString("SimpleLeaderKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SimpleLeaderKey is null"); // never happens
                return res;
            }
        }
        
        public static string SlopeLeader {
            get {
                string res = ResourceManager.GetString("SlopeLeader", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SlopeLeader is null"); // never happens
                return res;
            }
        }
        
        public static string SlopeLeaderKey {
            get {
                string res = ResourceManager.GetString("SlopeLeaderKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SlopeLeaderKey is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToBuildLeaderByThisPoints {
            get {
                string res = ResourceManager.GetString("UnableToBuildLeaderByThisPoints", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToBuildLeaderByThisPoints is null"); // never happens
                return res;
            }
        }
        
        public static string ImportCustomOptions {
            get {
                string res = ResourceManager.GetString("ImportCustomOptions", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportCustomOptions is null"); // never happens
                return res;
            }
        }
        
        public static string ImportComponentsTitle {
            get {
                string res = ResourceManager.GetString("ImportComponentsTitle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportComponentsTitle is null"); // never happens
                return res;
            }
        }
        
        public static string ImportCustomOptionsTitle {
            get {
                string res = ResourceManager.GetString("ImportCustomOptionsTitle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportCustomOptionsTitle is null"); // never happens
                return res;
            }
        }
        
        public static string ShowGraphicSymbolPropertyPage {
            get {
                string res = ResourceManager.GetString("ShowGraphicSymbolPropertyPage", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ShowGraphicSymbolPropertyPage is null"); // never happens
                return res;
            }
        }
        
        public static string InsertLeaderOnView {
            get {
                string res = ResourceManager.GetString("InsertLeaderOnView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string InsertLeaderOnView is null"); // never happens
                return res;
            }
        }
        
        public static string SetLayer {
            get {
                string res = ResourceManager.GetString("SetLayer", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SetLayer is null"); // never happens
                return res;
            }
        }
        
        public static string AllGraphicFiles {
            get {
                string res = ResourceManager.GetString("AllGraphicFiles", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AllGraphicFiles is null"); // never happens
                return res;
            }
        }
        
        public static string SelectGraphicsForReplacement {
            get {
                string res = ResourceManager.GetString("SelectGraphicsForReplacement", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectGraphicsForReplacement is null"); // never happens
                return res;
            }
        }
        
        public static string FromFile {
            get {
                string res = ResourceManager.GetString("FromFile", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FromFile is null"); // never happens
                return res;
            }
        }
        
        public static string IncorrectFileExtension(object fileExtension) {
            global::Guard.ThrowIf.Argument.IsNull(fileExtension, nameof(fileExtension));

            var templateString = ResourceManager.GetString("IncorrectFileExtension", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IncorrectFileExtension is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"fileExtension", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), fileExtension);
        }

        public static string FilesWithSameNamesFound(object fileName) {
            global::Guard.ThrowIf.Argument.IsNull(fileName, nameof(fileName));

            var templateString = ResourceManager.GetString("FilesWithSameNamesFound", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string FilesWithSameNamesFound is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"fileName", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), fileName);
        }

        public static string NoComponentSelected {
            get {
                string res = ResourceManager.GetString("NoComponentSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoComponentSelected is null"); // never happens
                return res;
            }
        }
        
        public static string SelectTypesToImport {
            get {
                string res = ResourceManager.GetString("SelectTypesToImport", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectTypesToImport is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToExportComponentToIfc {
            get {
                string res = ResourceManager.GetString("UnableToExportComponentToIfc", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToExportComponentToIfc is null"); // never happens
                return res;
            }
        }

        public static string UnableToExportComponentToIfcWithDetails(object details) {
            global::Guard.ThrowIf.Argument.IsNull(details, nameof(details));

            var templateString = ResourceManager.GetString("UnableToExportComponentToIfcWithDetails", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string UnableToExportComponentToIfcWithDetails is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"details", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), details);
        }

        public static string ExportModelToIFC {
            get {
                string res = ResourceManager.GetString("ExportModelToIFC", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ExportModelToIFC is null"); // never happens
                return res;
            }
        }
        
        public static string FirstGraphicImported {
            get {
                string res = ResourceManager.GetString("FirstGraphicImported", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FirstGraphicImported is null"); // never happens
                return res;
            }
        }
        
        public static string InvalidNumberDecimalSeparator {
            get {
                string res = ResourceManager.GetString("InvalidNumberDecimalSeparator", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string InvalidNumberDecimalSeparator is null"); // never happens
                return res;
            }
        }
        
        public static string SetAValueToControlTheDeviationOfTheMeshFromTheFace {
            get {
                string res = ResourceManager.GetString("SetAValueToControlTheDeviationOfTheMeshFromTheFace", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SetAValueToControlTheDeviationOfTheMeshFromTheFace is null"); // never happens
                return res;
            }
        }
        
        public static string MergeMeshes {
            get {
                string res = ResourceManager.GetString("MergeMeshes", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string MergeMeshes is null"); // never happens
                return res;
            }
        }
        
        public static string CreateNewComponent {
            get {
                string res = ResourceManager.GetString("CreateNewComponent", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CreateNewComponent is null"); // never happens
                return res;
            }
        }
        
        public static string CreateNewComponentFromTemplate {
            get {
                string res = ResourceManager.GetString("CreateNewComponentFromTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CreateNewComponentFromTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string NewComponentCreation {
            get {
                string res = ResourceManager.GetString("NewComponentCreation", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NewComponentCreation is null"); // never happens
                return res;
            }
        }
        
        public static string Any {
            get {
                string res = ResourceManager.GetString("Any", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Any is null"); // never happens
                return res;
            }
        }

        public static string ColorChangingResult(object changedCount, object matchingObjectsCount) {
            global::Guard.ThrowIf.Argument.IsNull(changedCount, nameof(changedCount));
            global::Guard.ThrowIf.Argument.IsNull(matchingObjectsCount, nameof(matchingObjectsCount));

            var templateString = ResourceManager.GetString("ColorChangingResult", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string ColorChangingResult is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"changedCount", 0}, {"matchingObjectsCount", 1}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), changedCount, matchingObjectsCount);
        }
        
        public static string ColorToChange {
            get {
                string res = ResourceManager.GetString("ColorToChange", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ColorToChange is null"); // never happens
                return res;
            }
        }
        
        public static string DoNotChange {
            get {
                string res = ResourceManager.GetString("DoNotChange", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string DoNotChange is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyNewColor {
            get {
                string res = ResourceManager.GetString("SpecifyNewColor", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyNewColor is null"); // never happens
                return res;
            }
        }
        
        public static string ThereWereNoObjectsWithSpecifiedColor {
            get {
                string res = ResourceManager.GetString("ThereWereNoObjectsWithSpecifiedColor", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ThereWereNoObjectsWithSpecifiedColor is null"); // never happens
                return res;
            }
        }
        
        public static string Red {
            get {
                string res = ResourceManager.GetString("Red", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Red is null"); // never happens
                return res;
            }
        }
        
        public static string Green {
            get {
                string res = ResourceManager.GetString("Green", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Green is null"); // never happens
                return res;
            }
        }
        
        public static string Blue {
            get {
                string res = ResourceManager.GetString("Blue", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Blue is null"); // never happens
                return res;
            }
        }
        
        public static string Alpha {
            get {
                string res = ResourceManager.GetString("Alpha", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Alpha is null"); // never happens
                return res;
            }
        }
        
        public static string ByLayer {
            get {
                string res = ResourceManager.GetString("ByLayer", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ByLayer is null"); // never happens
                return res;
            }
        }
        
        public static string Yes {
            get {
                string res = ResourceManager.GetString("Yes", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Yes is null"); // never happens
                return res;
            }
        }
        
        public static string No {
            get {
                string res = ResourceManager.GetString("No", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string No is null"); // never happens
                return res;
            }
        }
        
        public static string Ok {
            get {
                string res = ResourceManager.GetString("Ok", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Ok is null"); // never happens
                return res;
            }
        }
        
        public static string Cancel {
            get {
                string res = ResourceManager.GetString("Cancel", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Cancel is null"); // never happens
                return res;
            }
        }
        
        public static string ParametricGraphic {
            get {
                string res = ResourceManager.GetString("ParametricGraphic", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ParametricGraphic is null"); // never happens
                return res;
            }
        }
        
        public static string ImportConnectionPointsFromParametricGraphic {
            get {
                string res = ResourceManager.GetString("ImportConnectionPointsFromParametricGraphic", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ImportConnectionPointsFromParametricGraphic is null"); // never happens
                return res;
            }
        }
        
        public static string ReplaceParametricGraphic {
            get {
                string res = ResourceManager.GetString("ReplaceParametricGraphic", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ReplaceParametricGraphic is null"); // never happens
                return res;
            }
        }
        
        public static string YesNo {
            get {
                string res = ResourceManager.GetString("YesNo", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string YesNo is null"); // never happens
                return res;
            }
        }
        
        public static string ConvertGraphics {
            get {
                string res = ResourceManager.GetString("ConvertGraphics", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ConvertGraphics is null"); // never happens
                return res;
            }
        }
        
        public static string BuildProjection {
            get {
                string res = ResourceManager.GetString("BuildProjection", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string BuildProjection is null"); // never happens
                return res;
            }
        }
        
        public static string AssociativeMove {
            get {
                string res = ResourceManager.GetString("AssociativeMove", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AssociativeMove is null"); // never happens
                return res;
            }
        }
        
        public static string SelectMove {
            get {
                string res = ResourceManager.GetString("SelectMove", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectMove is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToGetProjectionParameters {
            get {
                string res = ResourceManager.GetString("UnableToGetProjectionParameters", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToGetProjectionParameters is null"); // never happens
                return res;
            }
        }
        
        public static string AddLinearGraphicalLayoutInstance {
            get {
                string res = ResourceManager.GetString("AddLinearGraphicalLayoutInstance", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddLinearGraphicalLayoutInstance is null"); // never happens
                return res;
            }
        }
        
        public static string ComponentCanHaveOnlyOneAxis {
            get {
                string res = ResourceManager.GetString("ComponentCanHaveOnlyOneAxis", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ComponentCanHaveOnlyOneAxis is null"); // never happens
                return res;
            }
        }
        
        public static string Warning {
            get {
                string res = ResourceManager.GetString("Warning", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Warning is null"); // never happens
                return res;
            }
        }
        
        public static string AddPointBasedGraphicalLayoutInstance {
            get {
                string res = ResourceManager.GetString("AddPointBasedGraphicalLayoutInstance", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddPointBasedGraphicalLayoutInstance is null"); // never happens
                return res;
            }
        }
        
        public static string AssignGraphicSymbolByViewTemplate(object checkSymbol) {
            global::Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

            var templateString = ResourceManager.GetString("AssignGraphicSymbolByViewTemplate", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string AssignGraphicSymbolByViewTemplate is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"checkSymbol", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), checkSymbol);
        }

        public static string AssignLeadersByViewTemplate(object checkSymbol) {
            global::Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

            var templateString = ResourceManager.GetString("AssignLeadersByViewTemplate", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string AssignLeadersByViewTemplate is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"checkSymbol", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), checkSymbol);
        }

        public static string DoNotAssignGraphicSymbolByViewTemplate(object checkSymbol) {
            global::Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

            var templateString = ResourceManager.GetString("DoNotAssignGraphicSymbolByViewTemplate", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string DoNotAssignGraphicSymbolByViewTemplate is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"checkSymbol", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), checkSymbol);
        }

        public static string DoNotAssignLeadersByViewTemplate(object checkSymbol) {
            global::Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

            var templateString = ResourceManager.GetString("DoNotAssignLeadersByViewTemplate", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string DoNotAssignLeadersByViewTemplate is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"checkSymbol", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), checkSymbol);
        }

        public static string AssignLeadersAndGraphicSymbolByViewTemplate(object checkSymbol) {
            global::Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

            var templateString = ResourceManager.GetString("AssignLeadersAndGraphicSymbolByViewTemplate", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string AssignLeadersAndGraphicSymbolByViewTemplate is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"checkSymbol", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), checkSymbol);
        }

        public static string DoNotAssignLeadersAndGraphicSymbolByViewTemplate(object checkSymbol) {
            global::Guard.ThrowIf.Argument.IsNull(checkSymbol, nameof(checkSymbol));

            var templateString = ResourceManager.GetString("DoNotAssignLeadersAndGraphicSymbolByViewTemplate", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string DoNotAssignLeadersAndGraphicSymbolByViewTemplate is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"checkSymbol", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), checkSymbol);
        }

        public static string FailedToShowBoundProductInstanceInTheView {
            get {
                string res = ResourceManager.GetString("FailedToShowBoundProductInstanceInTheView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToShowBoundProductInstanceInTheView is null"); // never happens
                return res;
            }
        }
        
        public static string NoLeaderBoundProductInstance {
            get {
                string res = ResourceManager.GetString("NoLeaderBoundProductInstance", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoLeaderBoundProductInstance is null"); // never happens
                return res;
            }
        }
        
        public static string ShowBoundProductInstances {
            get {
                string res = ResourceManager.GetString("ShowBoundProductInstances", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ShowBoundProductInstances is null"); // never happens
                return res;
            }
        }
        
        public static string FailedToGetInformationAboutTheBoundProductInstance {
            get {
                string res = ResourceManager.GetString("FailedToGetInformationAboutTheBoundProductInstance", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string FailedToGetInformationAboutTheBoundProductInstance is null"); // never happens
                return res;
            }
        }
        
        public static string SelectProductInstanceToBindLeader {
            get {
                string res = ResourceManager.GetString("SelectProductInstanceToBindLeader", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectProductInstanceToBindLeader is null"); // never happens
                return res;
            }
        }
        
        public static string CommandIsNotApplicableForSelectedObject {
            get {
                string res = ResourceManager.GetString("CommandIsNotApplicableForSelectedObject", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CommandIsNotApplicableForSelectedObject is null"); // never happens
                return res;
            }
        }

        public static string CommandIsNotApplicableForSomeSelectedObjects(object commandName) {
            global::Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));

            var templateString = ResourceManager.GetString("CommandIsNotApplicableForSomeSelectedObjects", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string CommandIsNotApplicableForSomeSelectedObjects is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"commandName", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), commandName);
        }

        public static string SelectGraphicSymbolsToResize {
            get {
                string res = ResourceManager.GetString("SelectGraphicSymbolsToResize", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectGraphicSymbolsToResize is null"); // never happens
                return res;
            }
        }
        
        public static string SelectGraphicSymbolToOpenDWGFile {
            get {
                string res = ResourceManager.GetString("SelectGraphicSymbolToOpenDWGFile", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectGraphicSymbolToOpenDWGFile is null"); // never happens
                return res;
            }
        }
        
        public static string LeadersAndGraphicSymbolsByViewTemplate {
            get {
                string res = ResourceManager.GetString("LeadersAndGraphicSymbolsByViewTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LeadersAndGraphicSymbolsByViewTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string EditTemplate {
            get {
                string res = ResourceManager.GetString("EditTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EditTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string EditViewTemplate {
            get {
                string res = ResourceManager.GetString("EditViewTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EditViewTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToImportComponentFromIfc {
            get {
                string res = ResourceManager.GetString("UnableToImportComponentFromIfc", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToImportComponentFromIfc is null"); // never happens
                return res;
            }
        }
        
        public static string NoMatchingLeaderTemplateFound {
            get {
                string res = ResourceManager.GetString("NoMatchingLeaderTemplateFound", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoMatchingLeaderTemplateFound is null"); // never happens
                return res;
            }
        }
        
        public static string NoMatchingProductInstanceFound {
            get {
                string res = ResourceManager.GetString("NoMatchingProductInstanceFound", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoMatchingProductInstanceFound is null"); // never happens
                return res;
            }
        }
        
        public static string GraphicSymbolDWGFileWasNotFound {
            get {
                string res = ResourceManager.GetString("GraphicSymbolDWGFileWasNotFound", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string GraphicSymbolDWGFileWasNotFound is null"); // never happens
                return res;
            }
        }
        
        public static string SelectOneGraphicSymbol {
            get {
                string res = ResourceManager.GetString("SelectOneGraphicSymbol", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectOneGraphicSymbol is null"); // never happens
                return res;
            }
        }
        
        public static string SelectLeaderTemplateDialogTitle {
            get {
                string res = ResourceManager.GetString("SelectLeaderTemplateDialogTitle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectLeaderTemplateDialogTitle is null"); // never happens
                return res;
            }
        }
        
        public static string SelectProductInstanceDialogTitle {
            get {
                string res = ResourceManager.GetString("SelectProductInstanceDialogTitle", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectProductInstanceDialogTitle is null"); // never happens
                return res;
            }
        }
        
        public static string SelectNormalMagnitudeMultiplier {
            get {
                string res = ResourceManager.GetString("SelectNormalMagnitudeMultiplier", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectNormalMagnitudeMultiplier is null"); // never happens
                return res;
            }
        }
        
        public static string SelectWindingOrderForNormal {
            get {
                string res = ResourceManager.GetString("SelectWindingOrderForNormal", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectWindingOrderForNormal is null"); // never happens
                return res;
            }
        }
        
        public static string WindingOrderKeyWords {
            get {
                string res = ResourceManager.GetString("WindingOrderKeyWords", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string WindingOrderKeyWords is null"); // never happens
                return res;
            }
        }
        
        public static string WindingOrderKeyWordCounterClockWise {
            get {
                string res = ResourceManager.GetString("WindingOrderKeyWordCounterClockWise", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string WindingOrderKeyWordCounterClockWise is null"); // never happens
                return res;
            }
        }
        
        public static string WindingOrderKeyWordClockWise {
            get {
                string res = ResourceManager.GetString("WindingOrderKeyWordClockWise", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string WindingOrderKeyWordClockWise is null"); // never happens
                return res;
            }
        }
        
        public static string WindingOrderKeyWordBoth {
            get {
                string res = ResourceManager.GetString("WindingOrderKeyWordBoth", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string WindingOrderKeyWordBoth is null"); // never happens
                return res;
            }
        }
        
        public static string ToggleDebugNormals {
            get {
                string res = ResourceManager.GetString("ToggleDebugNormals", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ToggleDebugNormals is null"); // never happens
                return res;
            }
        }
        
        public static string ConfigureDebugNormals {
            get {
                string res = ResourceManager.GetString("ConfigureDebugNormals", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ConfigureDebugNormals is null"); // never happens
                return res;
            }
        }
        
        public static string ToggleDebugBoundingBoxes {
            get {
                string res = ResourceManager.GetString("ToggleDebugBoundingBoxes", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ToggleDebugBoundingBoxes is null"); // never happens
                return res;
            }
        }
        
        public static string SelectedLeaderIsAlreadyBound {
            get {
                string res = ResourceManager.GetString("SelectedLeaderIsAlreadyBound", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectedLeaderIsAlreadyBound is null"); // never happens
                return res;
            }
        }
        
        public static string SelectedLeaderIsLeaderByTemplate {
            get {
                string res = ResourceManager.GetString("SelectedLeaderIsLeaderByTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectedLeaderIsLeaderByTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string SelectLeadersOrGraphicSymbolsByTemplate {
            get {
                string res = ResourceManager.GetString("SelectLeadersOrGraphicSymbolsByTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectLeadersOrGraphicSymbolsByTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string SelectProductInstanceToSetLayer {
            get {
                string res = ResourceManager.GetString("SelectProductInstanceToSetLayer", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectProductInstanceToSetLayer is null"); // never happens
                return res;
            }
        }
        
        public static string ResetProductInstancesLayer {
            get {
                string res = ResourceManager.GetString("ResetProductInstancesLayer", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ResetProductInstancesLayer is null"); // never happens
                return res;
            }
        }
        
        public static string LayerNameIsIncorrect {
            get {
                string res = ResourceManager.GetString("LayerNameIsIncorrect", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LayerNameIsIncorrect is null"); // never happens
                return res;
            }
        }
        
        public static string SelectProductInstanceToResetLayer {
            get {
                string res = ResourceManager.GetString("SelectProductInstanceToResetLayer", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectProductInstanceToResetLayer is null"); // never happens
                return res;
            }
        }
        
        public static string EnterLayerName {
            get {
                string res = ResourceManager.GetString("EnterLayerName", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string EnterLayerName is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToSetLayerOfSomeSelectedObjects {
            get {
                string res = ResourceManager.GetString("UnableToSetLayerOfSomeSelectedObjects", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToSetLayerOfSomeSelectedObjects is null"); // never happens
                return res;
            }
        }
        
        public static string UnableToResetLayerOfSomeSelectedObjects {
            get {
                string res = ResourceManager.GetString("UnableToResetLayerOfSomeSelectedObjects", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnableToResetLayerOfSomeSelectedObjects is null"); // never happens
                return res;
            }
        }
        
        public static string UnavailableLayer {
            get {
                string res = ResourceManager.GetString("UnavailableLayer", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnavailableLayer is null"); // never happens
                return res;
            }
        }

        public static string UnableToSetUnavailableLayer(object layerName) {
            global::Guard.ThrowIf.Argument.IsNull(layerName, nameof(layerName));

            var templateString = ResourceManager.GetString("UnableToSetUnavailableLayer", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string UnableToSetUnavailableLayer is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"layerName", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), layerName);
        }

        public static string ComponentInfoNotFoundDuringImportingFromIFC {
            get {
                string res = ResourceManager.GetString("ComponentInfoNotFoundDuringImportingFromIFC", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ComponentInfoNotFoundDuringImportingFromIFC is null"); // never happens
                return res;
            }
        }
        
        public static string ComponentInfoNotFoundDuringExportingToIFC {
            get {
                string res = ResourceManager.GetString("ComponentInfoNotFoundDuringExportingToIFC", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ComponentInfoNotFoundDuringExportingToIFC is null"); // never happens
                return res;
            }
        }
        
        public static string IfcModelInfoFileCorrupted(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcModelInfoFileCorrupted", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcModelInfoFileCorrupted is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }

        public static string IfcModelInfoFileNotAccessibleOnWrite(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcModelInfoFileNotAccessibleOnWrite", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcModelInfoFileNotAccessibleOnWrite is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }
        
        public static string IfcModelPersistenceDisabled(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcModelPersistenceDisabled", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcModelPersistenceDisabled is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }

        public static string IfcModelInfoCorruptFileDeleteFailed(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcModelInfoCorruptFileDeleteFailed", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcModelInfoCorruptFileDeleteFailed is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }
        
        public static string InvalidIfcModelInfoEntriesSkipped {
            get {
                string res = ResourceManager.GetString("InvalidIfcModelInfoEntriesSkipped", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string InvalidIfcModelInfoEntriesSkipped is null"); // never happens
                return res;
            }
        }
        
        public static string UpdateModelFromIFC {
            get {
                string res = ResourceManager.GetString("UpdateModelFromIFC", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UpdateModelFromIFC is null"); // never happens
                return res;
            }
        }
        
        public static string UnknownIfcAggregatingComponent {
            get {
                string res = ResourceManager.GetString("UnknownIfcAggregatingComponent", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnknownIfcAggregatingComponent is null"); // never happens
                return res;
            }
        }
        
        public static string ComponentInfoNotFoundDuringUpdatingIfcModel {
            get {
                string res = ResourceManager.GetString("ComponentInfoNotFoundDuringUpdatingIfcModel", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ComponentInfoNotFoundDuringUpdatingIfcModel is null"); // never happens
                return res;
            }
        }
        
        public static string IfcFileOutdatedNotification(object filePath, object productNames) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));
            global::Guard.ThrowIf.Argument.IsNull(productNames, nameof(productNames));

            var templateString = ResourceManager.GetString("IfcFileOutdatedNotification", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcFileOutdatedNotification is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}, {"productNames", 1}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath, productNames);
        }

        public static string IfcModelDirectoryUnavailable(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcModelDirectoryUnavailable", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcModelDirectoryUnavailable is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }

        public static string IfcModelFileMissing(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcModelFileMissing", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcModelFileMissing is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }

        public static string IfcFileTrackingError(object filePath) {
            global::Guard.ThrowIf.Argument.IsNull(filePath, nameof(filePath));

            var templateString = ResourceManager.GetString("IfcFileTrackingError", resourceCulture) ?? throw new global::System.NullReferenceException("Resource string IfcFileTrackingError is null");

            var dictionary = new global::System.Collections.Generic.Dictionary<string, int> {{"filePath", 0}};

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(templateString, dictionary), filePath);
        }
        
        public static string UpdateFromIfc {
            get {
                string res = ResourceManager.GetString("UpdateFromIfc", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UpdateFromIfc is null"); // never happens
                return res;
            }
        }
        
        public static string NoSourceViewSelected {
            get {
                string res = ResourceManager.GetString("NoSourceViewSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoSourceViewSelected is null"); // never happens
                return res;
            }
        }
        
        public static string TableViewProfileNotFound {
            get {
                string res = ResourceManager.GetString("TableViewProfileNotFound", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string TableViewProfileNotFound is null"); // never happens
                return res;
            }
        }
        
        public static string CaptureTableTemplateBeforePlacing {
            get {
                string res = ResourceManager.GetString("CaptureTableTemplateBeforePlacing", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CaptureTableTemplateBeforePlacing is null"); // never happens
                return res;
            }
        }
        
        public static string AddNewViewClipReference {
            get {
                string res = ResourceManager.GetString("AddNewViewClipReference", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddNewViewClipReference is null"); // never happens
                return res;
            }
        }
        
        public static string OpenTableSourceView {
            get {
                string res = ResourceManager.GetString("OpenTableSourceView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string OpenTableSourceView is null"); // never happens
                return res;
            }
        }
        
        public static string SelectTableSourceView {
            get {
                string res = ResourceManager.GetString("SelectTableSourceView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectTableSourceView is null"); // never happens
                return res;
            }
        }
        
        public static string TableSourceViewUnavailable {
            get {
                string res = ResourceManager.GetString("TableSourceViewUnavailable", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string TableSourceViewUnavailable is null"); // never happens
                return res;
            }
        }
        
        public static string OpenClipSourceView {
            get {
                string res = ResourceManager.GetString("OpenClipSourceView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string OpenClipSourceView is null"); // never happens
                return res;
            }
        }
        
        public static string SelectClipSourceView {
            get {
                string res = ResourceManager.GetString("SelectClipSourceView", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectClipSourceView is null"); // never happens
                return res;
            }
        }
        
        public static string ClipSourceViewUnavailable {
            get {
                string res = ResourceManager.GetString("ClipSourceViewUnavailable", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string ClipSourceViewUnavailable is null"); // never happens
                return res;
            }
        }
        
        public static string AddPointToViewClipReference {
            get {
                string res = ResourceManager.GetString("AddPointToViewClipReference", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AddPointToViewClipReference is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyPointToAdd {
            get {
                string res = ResourceManager.GetString("SpecifyPointToAdd", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyPointToAdd is null"); // never happens
                return res;
            }
        }
        
        public static string RemovePointFromViewClipReference {
            get {
                string res = ResourceManager.GetString("RemovePointFromViewClipReference", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RemovePointFromViewClipReference is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyPointToRemove {
            get {
                string res = ResourceManager.GetString("SpecifyPointToRemove", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyPointToRemove is null"); // never happens
                return res;
            }
        }
        
        public static string LeaderTemplateDoesNotMatchAnyProductInstance {
            get {
                string res = ResourceManager.GetString("LeaderTemplateDoesNotMatchAnyProductInstance", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LeaderTemplateDoesNotMatchAnyProductInstance is null"); // never happens
                return res;
            }
        }
        
        public static string LeaderTemplateDoesNotMatchAnyFilterFromGraphicalLayout {
            get {
                string res = ResourceManager.GetString("LeaderTemplateDoesNotMatchAnyFilterFromGraphicalLayout", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LeaderTemplateDoesNotMatchAnyFilterFromGraphicalLayout is null"); // never happens
                return res;
            }
        }
        
        public static string UnmatchedFilterTextStart {
            get {
                string res = ResourceManager.GetString("UnmatchedFilterTextStart", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnmatchedFilterTextStart is null"); // never happens
                return res;
            }
        }
        
        public static string UnmatchedFilterTextEnd {
            get {
                string res = ResourceManager.GetString("UnmatchedFilterTextEnd", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnmatchedFilterTextEnd is null"); // never happens
                return res;
            }
        }
        
        public static string UnmatchedProductInstanceTextStart {
            get {
                string res = ResourceManager.GetString("UnmatchedProductInstanceTextStart", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnmatchedProductInstanceTextStart is null"); // never happens
                return res;
            }
        }
        
        public static string UnmatchedProductInstanceTextEnd {
            get {
                string res = ResourceManager.GetString("UnmatchedProductInstanceTextEnd", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnmatchedProductInstanceTextEnd is null"); // never happens
                return res;
            }
        }
        
        public static string UnmatchingLeaderTemplate {
            get {
                string res = ResourceManager.GetString("UnmatchingLeaderTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string UnmatchingLeaderTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string AllLeaderTemplatesAreInUse {
            get {
                string res = ResourceManager.GetString("AllLeaderTemplatesAreInUse", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string AllLeaderTemplatesAreInUse is null"); // never happens
                return res;
            }
        }
        
        public static string LeaderIsAttachedToAllObjects {
            get {
                string res = ResourceManager.GetString("LeaderIsAttachedToAllObjects", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string LeaderIsAttachedToAllObjects is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyFirstClipZonePoint {
            get {
                string res = ResourceManager.GetString("SpecifyFirstClipZonePoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyFirstClipZonePoint is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyNextClipZonePoint {
            get {
                string res = ResourceManager.GetString("SpecifyNextClipZonePoint", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyNextClipZonePoint is null"); // never happens
                return res;
            }
        }
        
        public static string RemoveLastKey {
            get {
                string res = ResourceManager.GetString("RemoveLastKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RemoveLastKey is null"); // never happens
                return res;
            }
        }
        
        public static string RemoveLast {
            get {
                string res = ResourceManager.GetString("RemoveLast", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string RemoveLast is null"); // never happens
                return res;
            }
        }
        
        public static string PlaceOnSheet {
            get {
                string res = ResourceManager.GetString("PlaceOnSheet", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PlaceOnSheet is null"); // never happens
                return res;
            }
        }
        
        public static string CaptureTableTemplate {
            get {
                string res = ResourceManager.GetString("CaptureTableTemplate", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string CaptureTableTemplate is null"); // never happens
                return res;
            }
        }
        
        public static string SelectSampleTable {
            get {
                string res = ResourceManager.GetString("SelectSampleTable", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectSampleTable is null"); // never happens
                return res;
            }
        }
        
        public static string SelectedEntityIsNotTable {
            get {
                string res = ResourceManager.GetString("SelectedEntityIsNotTable", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SelectedEntityIsNotTable is null"); // never happens
                return res;
            }
        }
        
        public static string NoTableViewProfileSelected {
            get {
                string res = ResourceManager.GetString("NoTableViewProfileSelected", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoTableViewProfileSelected is null"); // never happens
                return res;
            }
        }
        
        public static string SampleTableHasNoDataRowsOrColumns {
            get {
                string res = ResourceManager.GetString("SampleTableHasNoDataRowsOrColumns", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SampleTableHasNoDataRowsOrColumns is null"); // never happens
                return res;
            }
        }
        
        public static string SampleTableHasReportSections {
            get {
                string res = ResourceManager.GetString("SampleTableHasReportSections", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SampleTableHasReportSections is null"); // never happens
                return res;
            }
        }
        
        public static string SampleTableHasMisplacedHeaderOrFooter {
            get {
                string res = ResourceManager.GetString("SampleTableHasMisplacedHeaderOrFooter", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SampleTableHasMisplacedHeaderOrFooter is null"); // never happens
                return res;
            }
        }
        
        public static string PlaceStamp {
            get {
                string res = ResourceManager.GetString("PlaceStamp", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PlaceStamp is null"); // never happens
                return res;
            }
        }
        
        public static string PlaceDocumentationRegister {
            get {
                string res = ResourceManager.GetString("PlaceDocumentationRegister", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PlaceDocumentationRegister is null"); // never happens
                return res;
            }
        }
        
        public static string DocumentationRegisterPlacedFromSetMenu {
            get {
                string res = ResourceManager.GetString("DocumentationRegisterPlacedFromSetMenu", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string DocumentationRegisterPlacedFromSetMenu is null"); // never happens
                return res;
            }
        }
        
        public static string DocumentationRegisterPlacedOnOwnSetSheet {
            get {
                string res = ResourceManager.GetString("DocumentationRegisterPlacedOnOwnSetSheet", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string DocumentationRegisterPlacedOnOwnSetSheet is null"); // never happens
                return res;
            }
        }
        
        public static string PlaceWorkingDrawingsRegister {
            get {
                string res = ResourceManager.GetString("PlaceWorkingDrawingsRegister", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PlaceWorkingDrawingsRegister is null"); // never happens
                return res;
            }
        }
        
        public static string PlaceReferenceAndAttachedDocumentsRegister {
            get {
                string res = ResourceManager.GetString("PlaceReferenceAndAttachedDocumentsRegister", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PlaceReferenceAndAttachedDocumentsRegister is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyInsertionPointOr {
            get {
                string res = ResourceManager.GetString("SpecifyInsertionPointOr", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyInsertionPointOr is null"); // never happens
                return res;
            }
        }
        
        public static string SpecifyStampOr {
            get {
                string res = ResourceManager.GetString("SpecifyStampOr", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string SpecifyStampOr is null"); // never happens
                return res;
            }
        }
        
        public static string Stamp {
            get {
                string res = ResourceManager.GetString("Stamp", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Stamp is null"); // never happens
                return res;
            }
        }
        
        public static string StampKey {
            get {
                string res = ResourceManager.GetString("StampKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string StampKey is null"); // never happens
                return res;
            }
        }
        
        public static string Point {
            get {
                string res = ResourceManager.GetString("Point", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string Point is null"); // never happens
                return res;
            }
        }
        
        public static string PointKey {
            get {
                string res = ResourceManager.GetString("PointKey", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string PointKey is null"); // never happens
                return res;
            }
        }
        
        public static string NoStampUnderCursor {
            get {
                string res = ResourceManager.GetString("NoStampUnderCursor", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string NoStampUnderCursor is null"); // never happens
                return res;
            }
        }
        
        public static string StampAlreadyContainsTable {
            get {
                string res = ResourceManager.GetString("StampAlreadyContainsTable", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string StampAlreadyContainsTable is null"); // never happens
                return res;
            }
        }
        
        public static string TableCannotBePlacedInTitleStamp {
            get {
                string res = ResourceManager.GetString("TableCannotBePlacedInTitleStamp", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string TableCannotBePlacedInTitleStamp is null"); // never happens
                return res;
            }
        }
        
        public static string TableCannotBePlacedInTablePartStamp {
            get {
                string res = ResourceManager.GetString("TableCannotBePlacedInTablePartStamp", resourceCulture);
                if (res == null) throw new global::System.NullReferenceException("Resource string TableCannotBePlacedInTablePartStamp is null"); // never happens
                return res;
            }
        }
    }
}
