namespace Eldeza.Editor.Basic.Reactors.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Editor.Basic.Reactors.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Axis of the selected component was not found.
        /// </summary>
        public static string AxisNotFound {
            get {
                return ResourceManager.GetString("AxisNotFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(AxisNotFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(Error)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to load project file..
        /// </summary>
        public static string FailedToLoadProjectFile {
            get {
                return ResourceManager.GetString("FailedToLoadProjectFile", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToLoadProjectFile)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не выбран фрагмент схемы..
        /// </summary>
        public static string NoComponentInstanceSelected {
            get {
                return ResourceManager.GetString("NoComponentInstanceSelected", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NoComponentInstanceSelected)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No connection point selected..
        /// </summary>
        public static string NoConnectionPointSelected {
            get {
                return ResourceManager.GetString("NoConnectionPointSelected", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NoConnectionPointSelected)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нечего повторять..
        /// </summary>
        public static string NothingToRedo {
            get {
                return ResourceManager.GetString("NothingToRedo", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NothingToRedo)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нечего отменять..
        /// </summary>
        public static string NothingToUndo {
            get {
                return ResourceManager.GetString("NothingToUndo", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NothingToUndo)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Some of the selected objects were not found..
        /// </summary>
        public static string OneOrMoreSelectedObjectsNotFound {
            get {
                return ResourceManager.GetString("OneOrMoreSelectedObjectsNotFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OneOrMoreSelectedObjectsNotFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Some of the selected objects are not editable..
        /// </summary>
        public static string OneOrMoreSelectedObjectsAreNotEditable {
            get {
                return ResourceManager.GetString("OneOrMoreSelectedObjectsAreNotEditable", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OneOrMoreSelectedObjectsAreNotEditable)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спецификация.
        /// </summary>
        public static string Specification {
            get {
                return ResourceManager.GetString("Specification", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(Specification)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 3D.
        /// </summary>
        public static string View3D {
            get {
                return ResourceManager.GetString("View3D", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(View3D)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 2D.
        /// </summary>
        public static string View2D {
            get {
                return ResourceManager.GetString("View2D", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(View2D)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to insert product. Error: {error}.
        /// </summary>
        public static string CantInsertComponentInstance(object error) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            string resourceValue = ResourceManager.GetString("CantInsertComponentInstance", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CantInsertComponentInstance)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["error"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), error);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Leader template does not match the selected component..
        /// </summary>
        public static string LeaderTemplateDoesNotMatchSelectedObject {
            get {
                return ResourceManager.GetString("LeaderTemplateDoesNotMatchSelectedObject", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(LeaderTemplateDoesNotMatchSelectedObject)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на —Копия.
        /// </summary>
        public static string CopyPostfix {
            get {
                return ResourceManager.GetString("CopyPostfix", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CopyPostfix)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to execute the &apos;{commandName}&apos; command for all selected objects. Error: {reason}.
        /// </summary>
        public static string CommandWasNotExecutedForAllObjects(object commandName, object reason) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string resourceValue = ResourceManager.GetString("CommandWasNotExecutedForAllObjects", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CommandWasNotExecutedForAllObjects)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["commandName"] = 0, ["reason"] = 1 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), commandName, reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно преобразовать, возможно нарушилась целостность связей..
        /// </summary>
        public static string InvalidTransformation {
            get {
                return ResourceManager.GetString("InvalidTransformation", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(InvalidTransformation)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access product views..
        /// </summary>
        public static string CannotAccessProductView {
            get {
                return ResourceManager.GetString("CannotAccessProductView", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessProductView)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access product instance..
        /// </summary>
        public static string CannotAccessProductInstance {
            get {
                return ResourceManager.GetString("CannotAccessProductInstance", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessProductInstance)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No leader matching the specified collection was found..
        /// </summary>
        public static string NoMatchingLeaderFound {
            get {
                return ResourceManager.GetString("NoMatchingLeaderFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NoMatchingLeaderFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access leader views..
        /// </summary>
        public static string CannotAccessLeaderView {
            get {
                return ResourceManager.GetString("CannotAccessLeaderView", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessLeaderView)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get product that matches the table template (it was not found, or more than one product found)..
        /// </summary>
        public static string CannotGetProductThatMatchesTemplate {
            get {
                return ResourceManager.GetString("CannotGetProductThatMatchesTemplate", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotGetProductThatMatchesTemplate)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to add family to product..
        /// </summary>
        public static string AddFamilyToProductFailed {
            get {
                return ResourceManager.GetString("AddFamilyToProductFailed", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(AddFamilyToProductFailed)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на No sketches matching the &apos;{cpPrefix}&apos; prefix were found in this parametric graphic..
        /// </summary>
        public static string NoMatchingSketchesFoundInParametricGraphic(object cpPrefix) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(cpPrefix, nameof(cpPrefix));
            string resourceValue = ResourceManager.GetString("NoMatchingSketchesFoundInParametricGraphic", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NoMatchingSketchesFoundInParametricGraphic)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["cpPrefix"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), cpPrefix);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Source parametric graphic was not found..
        /// </summary>
        public static string SourceParametricGraphicNotFound {
            get {
                return ResourceManager.GetString("SourceParametricGraphicNotFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(SourceParametricGraphicNotFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на One or more selected components were not found..
        /// </summary>
        public static string OneOrMoreComponentsNotFound {
            get {
                return ResourceManager.GetString("OneOrMoreComponentsNotFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OneOrMoreComponentsNotFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Табличный вид.
        /// </summary>
        public static string TableView {
            get {
                return ResourceManager.GetString("TableView", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableView)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access family..
        /// </summary>
        public static string CannotAccessFamily {
            get {
                return ResourceManager.GetString("CannotAccessFamily", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessFamily)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to clone view..
        /// </summary>
        public static string FailedToCloneView {
            get {
                return ResourceManager.GetString("FailedToCloneView", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToCloneView)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to convert view to projection..
        /// </summary>
        public static string FailedToConvertViewToProjection {
            get {
                return ResourceManager.GetString("FailedToConvertViewToProjection", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToConvertViewToProjection)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to remove graphic symbol..
        /// </summary>
        public static string FailedToRemoveGraphicSymbol {
            get {
                return ResourceManager.GetString("FailedToRemoveGraphicSymbol", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToRemoveGraphicSymbol)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to copy objects..
        /// </summary>
        public static string FailedToCopyObjects {
            get {
                return ResourceManager.GetString("FailedToCopyObjects", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToCopyObjects)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Row Number.
        /// </summary>
        public static string RowNumber {
            get {
                return ResourceManager.GetString("RowNumber", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(RowNumber)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Copying an instance of a deleted object &apos;{componentName}&apos; is not allowed..
        /// </summary>
        public static string CannotCopyADeletedComponent(object componentName) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(componentName, nameof(componentName));
            string resourceValue = ResourceManager.GetString("CannotCopyADeletedComponent", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotCopyADeletedComponent)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["componentName"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), componentName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access external data repository..
        /// </summary>
        public static string CannotAccessExternalRepository {
            get {
                return ResourceManager.GetString("CannotAccessExternalRepository", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessExternalRepository)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось найти директорию с файлами внешнего репозитория.
        /// </summary>
        public static string FailedToFindProjectDirectory {
            get {
                return ResourceManager.GetString("FailedToFindProjectDirectory", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToFindProjectDirectory)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось удалить директорию с файлами внешнего репозитория или их часть..
        /// </summary>
        public static string FailedToDeleteProjectDirectoryOrSomeOfItsContents {
            get {
                return ResourceManager.GetString("FailedToDeleteProjectDirectoryOrSomeOfItsContents", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToDeleteProjectDirectoryOrSomeOfItsContents)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to copy graphic symbol `{graphicSymbolName}`. Objects to copy may contain links to objects that are not currently accessible..
        /// </summary>
        public static string FailedToCopyGraphicSymbols(object graphicSymbolName) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(graphicSymbolName, nameof(graphicSymbolName));
            string resourceValue = ResourceManager.GetString("FailedToCopyGraphicSymbols", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToCopyGraphicSymbols)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["graphicSymbolName"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), graphicSymbolName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to create an external repository. Reason: {reason}.
        /// </summary>
        public static string FailedToCreateExternalRepositoryForTheReason(object reason) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string resourceValue = ResourceManager.GetString("FailedToCreateExternalRepositoryForTheReason", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToCreateExternalRepositoryForTheReason)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["reason"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to open external repository. Reason: {reason}.
        /// </summary>
        public static string FailedToOpenExternalRepositoryForTheReason(object reason) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string resourceValue = ResourceManager.GetString("FailedToOpenExternalRepositoryForTheReason", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToOpenExternalRepositoryForTheReason)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["reason"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access graphical layout..
        /// </summary>
        public static string CannotAccessGraphicalLayout {
            get {
                return ResourceManager.GetString("CannotAccessGraphicalLayout", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessGraphicalLayout)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access connection point..
        /// </summary>
        public static string CannotAccessConnectionPoint {
            get {
                return ResourceManager.GetString("CannotAccessConnectionPoint", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessConnectionPoint)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to transform the connection point..
        /// </summary>
        public static string CannotTransformConnectionPoint {
            get {
                return ResourceManager.GetString("CannotTransformConnectionPoint", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotTransformConnectionPoint)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to insert graphical layout. Reason: {reason}.
        /// </summary>
        public static string CannotInsertGraphicalLayout(object reason) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string resourceValue = ResourceManager.GetString("CannotInsertGraphicalLayout", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotInsertGraphicalLayout)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["reason"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to insert a connection point. Reason: {reason}.
        /// </summary>
        public static string CannotInsertConnectionPoint(object reason) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string resourceValue = ResourceManager.GetString("CannotInsertConnectionPoint", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotInsertConnectionPoint)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["reason"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The Non Model Products don&apos;t have the opportunity to add an axis..
        /// </summary>
        public static string NonModelProductsDoNotSupportAddingAxis {
            get {
                return ResourceManager.GetString("NonModelProductsDoNotSupportAddingAxis", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NonModelProductsDoNotSupportAddingAxis)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Component can have only one Axis with a name &quot;General&quot;. Change the name of the existing axis, and then try adding an axis again..
        /// </summary>
        public static string ComponentCanHaveOnlyOneAxis {
            get {
                return ResourceManager.GetString("ComponentCanHaveOnlyOneAxis", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ComponentCanHaveOnlyOneAxis)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to clear the files in the repository &apos;{repository}&apos;. Reason: {reason}.
        /// </summary>
        public static string FailedToClearRepositoryFilesForTheReason(object repository, object reason) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));
            string resourceValue = ResourceManager.GetString("FailedToClearRepositoryFilesForTheReason", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToClearRepositoryFilesForTheReason)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["repository"] = 0, ["reason"] = 1 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), repository, reason);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Instance filter.
        /// </summary>
        public static string InstanceFilter {
            get {
                return ResourceManager.GetString("InstanceFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(InstanceFilter)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Objects were not copied. The copy of an instance of a deleted object &apos;{componentName}&apos; is not allowed..
        /// </summary>
        public static string CannotCopyToDeletedComponent(object componentName) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(componentName, nameof(componentName));
            string resourceValue = ResourceManager.GetString("CannotCopyToDeletedComponent", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotCopyToDeletedComponent)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["componentName"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), componentName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Indirect formula can be assigned only to parameters of template families..
        /// </summary>
        public static string IndirectFormulaCanBeSetOnlyForTemplateFamilies {
            get {
                return ResourceManager.GetString("IndirectFormulaCanBeSetOnlyForTemplateFamilies", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(IndirectFormulaCanBeSetOnlyForTemplateFamilies)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to get objects from external repository..
        /// </summary>
        public static string FailedToGetObjectsFromExternalRepository {
            get {
                return ResourceManager.GetString("FailedToGetObjectsFromExternalRepository", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FailedToGetObjectsFromExternalRepository)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Failed to access source view..
        /// </summary>
        public static string CannotAccessSourceView {
            get {
                return ResourceManager.GetString("CannotAccessSourceView", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CannotAccessSourceView)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Point to remove not found..
        /// </summary>
        public static string PointToRemoveNotFound {
            get {
                return ResourceManager.GetString("PointToRemoveNotFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PointToRemoveNotFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main set sheet can only be added to set with other set&apos;s documents..
        /// </summary>
        public static string MainSetSheetCannotBeAddedToSetWithMainSetDocuments {
            get {
                return ResourceManager.GetString("MainSetSheetCannotBeAddedToSetWithMainSetDocuments", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MainSetSheetCannotBeAddedToSetWithMainSetDocuments)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main set document can only be added to sheet of other set..
        /// </summary>
        public static string MainSetDocumentCannotBeAddedToSetWithMainSetSheets {
            get {
                return ResourceManager.GetString("MainSetDocumentCannotBeAddedToSetWithMainSetSheets", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MainSetDocumentCannotBeAddedToSetWithMainSetSheets)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Document can be added only to documentation set..
        /// </summary>
        public static string DocumentCanBeAddedOnlyToDocumentationSet {
            get {
                return ResourceManager.GetString("DocumentCanBeAddedOnlyToDocumentationSet", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(DocumentCanBeAddedOnlyToDocumentationSet)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Only documentation sheet can contain a placed views..
        /// </summary>
        public static string OnlyDocumentationSheetCanContainPlacedViews {
            get {
                return ResourceManager.GetString("OnlyDocumentationSheetCanContainPlacedViews", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OnlyDocumentationSheetCanContainPlacedViews)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Only model product view can be placed..
        /// </summary>
        public static string OnlyModelProductViewCanBePlaced {
            get {
                return ResourceManager.GetString("OnlyModelProductViewCanBePlaced", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OnlyModelProductViewCanBePlaced)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Stamp can be placed only on documentation sheet..
        /// </summary>
        public static string StampCanBePlacedOnlyOnDocumentationSheet {
            get {
                return ResourceManager.GetString("StampCanBePlacedOnlyOnDocumentationSheet", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(StampCanBePlacedOnlyOnDocumentationSheet)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main set or generic sheet can have only one format..
        /// </summary>
        public static string MainSetOrGenericSheetCanHaveOnlyOneFormat {
            get {
                return ResourceManager.GetString("MainSetOrGenericSheetCanHaveOnlyOneFormat", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MainSetOrGenericSheetCanHaveOnlyOneFormat)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table can be placed in stamp only on document..
        /// </summary>
        public static string TableCanBePlacedInStampOnlyOnDocument {
            get {
                return ResourceManager.GetString("TableCanBePlacedInStampOnlyOnDocument", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableCanBePlacedInStampOnlyOnDocument)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Stamp already contains a table..
        /// </summary>
        public static string StampAlreadyContainsTable {
            get {
                return ResourceManager.GetString("StampAlreadyContainsTable", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(StampAlreadyContainsTable)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table cannot be placed in title stamp..
        /// </summary>
        public static string TableCannotBePlacedInTitleStamp {
            get {
                return ResourceManager.GetString("TableCannotBePlacedInTitleStamp", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableCannotBePlacedInTitleStamp)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table cannot be placed in table part stamp..
        /// </summary>
        public static string TableCannotBePlacedInTablePartStamp {
            get {
                return ResourceManager.GetString("TableCannotBePlacedInTablePartStamp", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableCannotBePlacedInTablePartStamp)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Main set can be added only to documentation project..
        /// </summary>
        public static string MainSetCanBeAddedOnlyToDocumentationProject {
            get {
                return ResourceManager.GetString("MainSetCanBeAddedOnlyToDocumentationProject", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MainSetCanBeAddedOnlyToDocumentationProject)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table template not captured in profile
        ///also containing {typeName}..
        /// </summary>
        public static string TableTemplateNotCapturedInProfile {
            get {
                return ResourceManager.GetString("TableTemplateNotCapturedInProfile", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableTemplateNotCapturedInProfile)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table view profile not found..
        /// </summary>
        public static string TableViewProfileNotFound {
            get {
                return ResourceManager.GetString("TableViewProfileNotFound", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableViewProfileNotFound)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Only documentation set view can be moved..
        /// </summary>
        public static string OnlyDocumentationSetViewCanBeMoved {
            get {
                return ResourceManager.GetString("OnlyDocumentationSetViewCanBeMoved", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OnlyDocumentationSetViewCanBeMoved)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Imported products contain old old levels: {productNames}.
        ///
        ///For the project to work properly, levels must be converted..
        /// </summary>
        public static string ImportedProductsContainOldLevels(object productNames) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(productNames, nameof(productNames));
            string resourceValue = ResourceManager.GetString("ImportedProductsContainOldLevels", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ImportedProductsContainOldLevels)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["productNames"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), productNames);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &quot;{name}&quot;.
        /// </summary>
        public static string QuotedName(object name) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            string resourceValue = ResourceManager.GetString("QuotedName", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(QuotedName)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["name"] = 0 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), name);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {count} [{names}].
        /// </summary>
        public static string NamesAndMore(object count, object names) {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(count, nameof(count));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(names, nameof(names));
            string resourceValue = ResourceManager.GetString("NamesAndMore", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NamesAndMore)} is null");
            var args = new System.Collections.Generic.Dictionary<string, int> { ["count"] = 0, ["names"] = 1 };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, args), count, names);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The table can be placed only in a standardized stamp..
        /// </summary>
        public static string ProductCannotHoldTableTemplate {
            get {
                return ResourceManager.GetString("ProductCannotHoldTableTemplate", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ProductCannotHoldTableTemplate)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Product is not stamp template..
        /// </summary>
        public static string ProductIsNotStampTemplate {
            get {
                return ResourceManager.GetString("ProductIsNotStampTemplate", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ProductIsNotStampTemplate)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Developed.
        /// </summary>
        public static string DeveloperWorkType {
            get {
                return ResourceManager.GetString("DeveloperWorkType", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(DeveloperWorkType)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Checked.
        /// </summary>
        public static string CheckerWorkType {
            get {
                return ResourceManager.GetString("CheckerWorkType", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CheckerWorkType)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на N. contr..
        /// </summary>
        public static string DepartmentHeadWorkType {
            get {
                return ResourceManager.GetString("DepartmentHeadWorkType", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(DepartmentHeadWorkType)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Standards control.
        /// </summary>
        public static string StandardsControlWorkType {
            get {
                return ResourceManager.GetString("StandardsControlWorkType", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(StandardsControlWorkType)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на GIP.
        /// </summary>
        public static string ChiefProjectEngineerWorkType {
            get {
                return ResourceManager.GetString("ChiefProjectEngineerWorkType", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ChiefProjectEngineerWorkType)} is null");
            }
        }
    }
}
