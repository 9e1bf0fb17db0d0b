namespace Eldeza.ImportToProject.Visualization.Resources {
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически либо с помощью StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ImportToProject.Visualization.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string Cancel {
            get {
                string value = ResourceManager.GetString("Cancel", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string Cancel is null");
                }

                return value;
            }
        }
        
        public static string Error {
            get {
                string value = ResourceManager.GetString("Error", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string Error is null");
                }

                return value;
            }
        }
        
        public static string IfcExportParametersWindowTitle {
            get {
                string value = ResourceManager.GetString("IfcExportParametersWindowTitle", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcExportParametersWindowTitle is null");
                }

                return value;
            }
        }
        
        public static string IfcMappingProfile {
            get {
                string value = ResourceManager.GetString("IfcMappingProfile", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcMappingProfile is null");
                }

                return value;
            }
        }
        
        public static string IfcImportParametersWindowTitle {
            get {
                string value = ResourceManager.GetString("IfcImportParametersWindowTitle", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcImportParametersWindowTitle is null");
                }

                return value;
            }
        }
        
        public static string PreviousImportMappingProfileNotFound {
            get {
                string value = ResourceManager.GetString("PreviousImportMappingProfileNotFound", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string PreviousImportMappingProfileNotFound is null");
                }

                return value;
            }
        }
        
        public static string ImportWithoutProfile {
            get {
                string value = ResourceManager.GetString("ImportWithoutProfile", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string ImportWithoutProfile is null");
                }

                return value;
            }
        }
        
        public static string ExportWithoutProfile {
            get {
                string value = ResourceManager.GetString("ExportWithoutProfile", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string ExportWithoutProfile is null");
                }

                return value;
            }
        }
        
        public static string ResetSelection {
            get {
                string value = ResourceManager.GetString("ResetSelection", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string ResetSelection is null");
                }

                return value;
            }
        }
        
        public static string FilterByElements {
            get {
                string value = ResourceManager.GetString("FilterByElements", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string FilterByElements is null");
                }

                return value;
            }
        }
        
        public static string FilterBySystems {
            get {
                string value = ResourceManager.GetString("FilterBySystems", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string FilterBySystems is null");
                }

                return value;
            }
        }
        
        public static string NoSystemFilterTooltip {
            get {
                string value = ResourceManager.GetString("NoSystemFilterTooltip", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string NoSystemFilterTooltip is null");
                }

                return value;
            }
        }
        
        public static string Ok {
            get {
                string value = ResourceManager.GetString("Ok", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string Ok is null");
                }

                return value;
            }
        }
        
        public static string SelectAll {
            get {
                string value = ResourceManager.GetString("SelectAll", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string SelectAll is null");
                }

                return value;
            }
        }
        
        public static string SelectVisible {
            get {
                string value = ResourceManager.GetString("SelectVisible", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string SelectVisible is null");
                }

                return value;
            }
        }
        
        public static string TheFileOfTheCurrentProjectIsSelected {
            get {
                string value = ResourceManager.GetString("TheFileOfTheCurrentProjectIsSelected", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string TheFileOfTheCurrentProjectIsSelected is null");
                }

                return value;
            }
        }
        
        public static string ImportCollisionTitle {
            get {
                string value = ResourceManager.GetString("ImportCollisionTitle", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string ImportCollisionTitle is null");
                }

                return value;
            }
        }
        
        public static string ImportCollisionDescription {
            get {
                string value = ResourceManager.GetString("ImportCollisionDescription", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string ImportCollisionDescription is null");
                }

                return value;
            }
        }
        
        public static string Import {
            get {
                string value = ResourceManager.GetString("Import", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string Import is null");
                }

                return value;
            }
        }
        
        public static string Restore {
            get {
                string value = ResourceManager.GetString("Restore", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string Restore is null");
                }

                return value;
            }
        }
        
        public static string VisibleObjectSelectorTooltipInfo {
            get {
                string value = ResourceManager.GetString("VisibleObjectSelectorTooltipInfo", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string VisibleObjectSelectorTooltipInfo is null");
                }

                return value;
            }
        }
        
        public static string UpdateIfcModelWindowTitle {
            get {
                string value = ResourceManager.GetString("UpdateIfcModelWindowTitle", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string UpdateIfcModelWindowTitle is null");
                }

                return value;
            }
        }
        
        public static string UpdateIfcModelWarningText(object components, object source) {
            ThrowIf.Argument.IsNull(components, nameof(components));
			ThrowIf.Argument.IsNull(source, nameof(source));
			string resourceValue = ResourceManager.GetString("UpdateIfcModelWarningText", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string UpdateIfcModelWarningText is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "components", 0 }, { "source", 1 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), components, source);
        }
        
        public static string ExportWithProfileSettings {
            get {
                string value = ResourceManager.GetString("ExportWithProfileSettings", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string ExportWithProfileSettings is null");
                }

                return value;
            }
        }
        
        public static string UnavailableProfile {
            get {
                string value = ResourceManager.GetString("UnavailableProfile", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string UnavailableProfile is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionChoiceWindowTitle {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionChoiceWindowTitle", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionChoiceWindowTitle is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionTitleProject {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionTitleProject", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionTitleProject is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionTitleBuilding(object building) {
            ThrowIf.Argument.IsNull(building, nameof(building));
			string resourceValue = ResourceManager.GetString("IfcModelConstructionTitleBuilding", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcModelConstructionTitleBuilding is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "building", 0 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), building);
        }
        
        public static string IfcModelConstructionRowNotAligned {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionRowNotAligned", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionRowNotAligned is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionRemarkWithoutInsertion {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionRemarkWithoutInsertion", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionRemarkWithoutInsertion is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionCreateFromFile {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionCreateFromFile", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionCreateFromFile is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionChoiceWithoutConstructions {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionChoiceWithoutConstructions", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionChoiceWithoutConstructions is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionPlacesCaption {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionPlacesCaption", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionPlacesCaption is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionNoPlaces {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionNoPlaces", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionNoPlaces is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionNotAlignedNote {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionNotAlignedNote", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionNotAlignedNote is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionNotInsertedNote {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionNotInsertedNote", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionNotInsertedNote is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionCreatedOnImportNote {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionCreatedOnImportNote", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionCreatedOnImportNote is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionCreatedOnUpdateNote {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionCreatedOnUpdateNote", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionCreatedOnUpdateNote is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionRemovedNote {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionRemovedNote", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionRemovedNote is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionTargetDoesNotFit {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionTargetDoesNotFit", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionTargetDoesNotFit is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionReasonOffset(object offset) {
            ThrowIf.Argument.IsNull(offset, nameof(offset));
			string resourceValue = ResourceManager.GetString("IfcModelConstructionReasonOffset", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcModelConstructionReasonOffset is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "offset", 0 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), offset);
        }
        
        public static string IfcModelConstructionReasonLevelTurned(object angle) {
            ThrowIf.Argument.IsNull(angle, nameof(angle));
			string resourceValue = ResourceManager.GetString("IfcModelConstructionReasonLevelTurned", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcModelConstructionReasonLevelTurned is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "angle", 0 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), angle);
        }
        
        public static string IfcModelConstructionReasonBuildingTurned(object angle) {
            ThrowIf.Argument.IsNull(angle, nameof(angle));
			string resourceValue = ResourceManager.GetString("IfcModelConstructionReasonBuildingTurned", resourceCulture);
            if (resourceValue == null)
            {
                throw new global::System.NullReferenceException("Resource string IfcModelConstructionReasonBuildingTurned is null");
            }
			System.Collections.Generic.Dictionary<string, int> argumentIndexes = new System.Collections.Generic.Dictionary<string, int> {{ "angle", 0 }};
			return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceValue, argumentIndexes), angle);
        }
        
        public static string IfcModelConstructionColumnFile {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionColumnFile", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionColumnFile is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionColumnElevation {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionColumnElevation", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionColumnElevation is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionColumnConstruction {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionColumnConstruction", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionColumnConstruction is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionPlanAxisX {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionPlanAxisX", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionPlanAxisX is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionPlanAxisY {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionPlanAxisY", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionPlanAxisY is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionAcceptInsert {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionAcceptInsert", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionAcceptInsert is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionAcceptWithoutConstructions {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionAcceptWithoutConstructions", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionAcceptWithoutConstructions is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionAcceptWithoutInsertion {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionAcceptWithoutInsertion", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionAcceptWithoutInsertion is null");
                }

                return value;
            }
        }
        
        public static string IfcModelConstructionAcceptUpdate {
            get {
                string value = ResourceManager.GetString("IfcModelConstructionAcceptUpdate", resourceCulture);
                if (value == null)
                {
                    throw new global::System.NullReferenceException("Resource string IfcModelConstructionAcceptUpdate is null");
                }

                return value;
            }
        }
    }
}
