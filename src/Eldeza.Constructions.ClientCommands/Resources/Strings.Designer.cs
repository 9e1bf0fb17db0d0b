namespace Eldeza.Constructions.ClientCommands.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Constructions.ClientCommands.Resources.Strings", typeof(Strings).Assembly);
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
        
        public static string AddNewConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("AddNewConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AddNewConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string AddChildConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("AddChildConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AddChildConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string AddRootConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("AddRootConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AddRootConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string AddNewConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("AddNewConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AddNewConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string AddChildConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("AddChildConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AddChildConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string AddRootConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("AddRootConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AddRootConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string BuildingAddedNamed {
            get {
                string ret = ResourceManager.GetString("BuildingAddedNamed", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingAddedNamed is null");
                return ret;
            }
        }
        
        public static string BuildingAndLevelsAddedNamed {
            get {
                string ret = ResourceManager.GetString("BuildingAndLevelsAddedNamed", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingAndLevelsAddedNamed is null");
                return ret;
            }
        }
        
        public static string BuildingsAndLevelsAdded {
            get {
                string ret = ResourceManager.GetString("BuildingsAndLevelsAdded", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingsAndLevelsAdded is null");
                return ret;
            }
        }
        
        public static string BuildingsAddedCounted {
            get {
                string ret = ResourceManager.GetString("BuildingsAddedCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingsAddedCounted is null");
                return ret;
            }
        }
        
        public static string ConstructionKind {
            get {
                string ret = ResourceManager.GetString("ConstructionKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionKind is null");
                return ret;
            }
        }
        
        public static string ConstructionName {
            get {
                string ret = ResourceManager.GetString("ConstructionName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionName is null");
                return ret;
            }
        }
        
        public static string ConstructionNumber {
            get {
                string ret = ResourceManager.GetString("ConstructionNumber", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionNumber is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsInsteadOfRoot {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsInsteadOfRoot", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsInsteadOfRoot is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsRootChangeNotice {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsRootChangeNotice", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsRootChangeNotice is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsRootConstructionInsteadOf {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsRootConstructionInsteadOf", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsRootConstructionInsteadOf is null");
                return ret;
            }
        }
        
        public static string LevelKind {
            get {
                string ret = ResourceManager.GetString("LevelKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string LevelKind is null");
                return ret;
            }
        }
        
        public static string BuildingKind {
            get {
                string ret = ResourceManager.GetString("BuildingKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingKind is null");
                return ret;
            }
        }
        
        public static string CustomKind {
            get {
                string ret = ResourceManager.GetString("CustomKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CustomKind is null");
                return ret;
            }
        }
        
        public static string SiteKind {
            get {
                string ret = ResourceManager.GetString("SiteKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SiteKind is null");
                return ret;
            }
        }
        
        public static string BuildingSectionKind {
            get {
                string ret = ResourceManager.GetString("BuildingSectionKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingSectionKind is null");
                return ret;
            }
        }
        
        public static string CustomTypeKind {
            get {
                string ret = ResourceManager.GetString("CustomTypeKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CustomTypeKind is null");
                return ret;
            }
        }
        
        public static string ConstructionToInsert {
            get {
                string ret = ResourceManager.GetString("ConstructionToInsert", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionToInsert is null");
                return ret;
            }
        }
        
        public static string ChildConstructionNumber {
            get {
                string ret = ResourceManager.GetString("ChildConstructionNumber", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ChildConstructionNumber is null");
                return ret;
            }
        }
        
        public static string ChildConstructionName {
            get {
                string ret = ResourceManager.GetString("ChildConstructionName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ChildConstructionName is null");
                return ret;
            }
        }
        
        public static string PlacementInMillimeters {
            get {
                string ret = ResourceManager.GetString("PlacementInMillimeters", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string PlacementInMillimeters is null");
                return ret;
            }
        }
        
        public static string NoConstructionsInProject {
            get {
                string ret = ResourceManager.GetString("NoConstructionsInProject", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NoConstructionsInProject is null");
                return ret;
            }
        }
        
        public static string CommandFailedCaption {
            get {
                string ret = ResourceManager.GetString("CommandFailedCaption", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CommandFailedCaption is null");
                return ret;
            }
        }
        
        public static string CommandFailedWithoutDetails {
            get {
                string ret = ResourceManager.GetString("CommandFailedWithoutDetails", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CommandFailedWithoutDetails is null");
                return ret;
            }
        }
        
        public static string RootConstructionCannotBeAddedToProductWithTree {
            get {
                string ret = ResourceManager.GetString("RootConstructionCannotBeAddedToProductWithTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string RootConstructionCannotBeAddedToProductWithTree is null");
                return ret;
            }
        }
        
        public static string Ok {
            get {
                string ret = ResourceManager.GetString("Ok", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string Ok is null");
                return ret;
            }
        }
        
        public static string Cancel {
            get {
                string ret = ResourceManager.GetString("Cancel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string Cancel is null");
                return ret;
            }
        }
        
        public static string SelectConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("SelectConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SelectConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string NoConstructionForInsertion {
            get {
                string ret = ResourceManager.GetString("NoConstructionForInsertion", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NoConstructionForInsertion is null");
                return ret;
            }
        }
        
        public static string CannotSelectConstructions {
            get {
                string ret = ResourceManager.GetString("CannotSelectConstructions", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CannotSelectConstructions is null");
                return ret;
            }
        }
        
        public static string CopyFromConstructionIntoNonConstructionRejected {
            get {
                string ret = ResourceManager.GetString("CopyFromConstructionIntoNonConstructionRejected", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyFromConstructionIntoNonConstructionRejected is null");
                return ret;
            }
        }
        
        public static string CopyConstructionsWindowTitle {
            get {
                string ret = ResourceManager.GetString("CopyConstructionsWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyConstructionsWindowTitle is null");
                return ret;
            }
        }
        
        public static string CopyRootNotCopiedIntoDestinationThatCannotHoldTree {
            get {
                string ret = ResourceManager.GetString("CopyRootNotCopiedIntoDestinationThatCannotHoldTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyRootNotCopiedIntoDestinationThatCannotHoldTree is null");
                return ret;
            }
        }
        
        public static string CopyRootNotCopiedIntoDestinationWithRoot {
            get {
                string ret = ResourceManager.GetString("CopyRootNotCopiedIntoDestinationWithRoot", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyRootNotCopiedIntoDestinationWithRoot is null");
                return ret;
            }
        }
        
        public static string CopySeveralRootsNotCopied {
            get {
                string ret = ResourceManager.GetString("CopySeveralRootsNotCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySeveralRootsNotCopied is null");
                return ret;
            }
        }
        
        public static string CopyResetPlacement {
            get {
                string ret = ResourceManager.GetString("CopyResetPlacement", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyResetPlacement is null");
                return ret;
            }
        }
        
        public static string CopyResetPlacementHint {
            get {
                string ret = ResourceManager.GetString("CopyResetPlacementHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyResetPlacementHint is null");
                return ret;
            }
        }
        
        public static string CopyShiftHint {
            get {
                string ret = ResourceManager.GetString("CopyShiftHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyShiftHint is null");
                return ret;
            }
        }
        
        public static string CopyMappingSectionAction {
            get {
                string ret = ResourceManager.GetString("CopyMappingSectionAction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyMappingSectionAction is null");
                return ret;
            }
        }
        
        public static string CopyMappingSectionHeader {
            get {
                string ret = ResourceManager.GetString("CopyMappingSectionHeader", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyMappingSectionHeader is null");
                return ret;
            }
        }
        
        public static string CopyMappingSectionHint {
            get {
                string ret = ResourceManager.GetString("CopyMappingSectionHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyMappingSectionHint is null");
                return ret;
            }
        }
        
        public static string CopyObjectsSectionAction {
            get {
                string ret = ResourceManager.GetString("CopyObjectsSectionAction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyObjectsSectionAction is null");
                return ret;
            }
        }
        
        public static string CopyObjectsSectionHeader {
            get {
                string ret = ResourceManager.GetString("CopyObjectsSectionHeader", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyObjectsSectionHeader is null");
                return ret;
            }
        }
        
        public static string CopyObjectsSectionHint {
            get {
                string ret = ResourceManager.GetString("CopyObjectsSectionHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyObjectsSectionHint is null");
                return ret;
            }
        }
        
        public static string MapToLabel {
            get {
                string ret = ResourceManager.GetString("MapToLabel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MapToLabel is null");
                return ret;
            }
        }
        
        public static string BindToLabel {
            get {
                string ret = ResourceManager.GetString("BindToLabel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindToLabel is null");
                return ret;
            }
        }
        
        public static string CopyPlacementLabel {
            get {
                string ret = ResourceManager.GetString("CopyPlacementLabel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyPlacementLabel is null");
                return ret;
            }
        }
        
        public static string CopyPlacementBySingleConstruction {
            get {
                string ret = ResourceManager.GetString("CopyPlacementBySingleConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyPlacementBySingleConstruction is null");
                return ret;
            }
        }
        
        public static string SourceToTarget {
            get {
                string ret = ResourceManager.GetString("SourceToTarget", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SourceToTarget is null");
                return ret;
            }
        }
        
        public static string ChosenByUserHint {
            get {
                string ret = ResourceManager.GetString("ChosenByUserHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ChosenByUserHint is null");
                return ret;
            }
        }
        
        public static string ChangedMarkHint {
            get {
                string ret = ResourceManager.GetString("ChangedMarkHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ChangedMarkHint is null");
                return ret;
            }
        }
        
        public static string CopyTargetNotCopied {
            get {
                string ret = ResourceManager.GetString("CopyTargetNotCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyTargetNotCopied is null");
                return ret;
            }
        }
        
        public static string RemovedConstruction {
            get {
                string ret = ResourceManager.GetString("RemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string RemovedConstruction is null");
                return ret;
            }
        }
        
        public static string CopyOnlyWithInstances {
            get {
                string ret = ResourceManager.GetString("CopyOnlyWithInstances", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyOnlyWithInstances is null");
                return ret;
            }
        }
        
        public static string CopyNoteCopiedOnlyWithInstances {
            get {
                string ret = ResourceManager.GetString("CopyNoteCopiedOnlyWithInstances", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyNoteCopiedOnlyWithInstances is null");
                return ret;
            }
        }
        
        public static string CopyPlaceholderChooseConstruction {
            get {
                string ret = ResourceManager.GetString("CopyPlaceholderChooseConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyPlaceholderChooseConstruction is null");
                return ret;
            }
        }
        
        public static string CopyReasonNotCopied {
            get {
                string ret = ResourceManager.GetString("CopyReasonNotCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonNotCopied is null");
                return ret;
            }
        }
        
        public static string ReasonBindingLost {
            get {
                string ret = ResourceManager.GetString("ReasonBindingLost", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReasonBindingLost is null");
                return ret;
            }
        }
        
        public static string ReasonNotFoundByPlacement {
            get {
                string ret = ResourceManager.GetString("ReasonNotFoundByPlacement", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReasonNotFoundByPlacement is null");
                return ret;
            }
        }
        
        public static string ReasonSourceConstructionRemoved {
            get {
                string ret = ResourceManager.GetString("ReasonSourceConstructionRemoved", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReasonSourceConstructionRemoved is null");
                return ret;
            }
        }
        
        public static string CopyReasonMappedToRemovedConstruction {
            get {
                string ret = ResourceManager.GetString("CopyReasonMappedToRemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonMappedToRemovedConstruction is null");
                return ret;
            }
        }
        
        public static string AlignedAlternative {
            get {
                string ret = ResourceManager.GetString("AlignedAlternative", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string AlignedAlternative is null");
                return ret;
            }
        }
        
        public static string CopyInstancesOfProduct {
            get {
                string ret = ResourceManager.GetString("CopyInstancesOfProduct", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyInstancesOfProduct is null");
                return ret;
            }
        }
        
        public static string ProductNameSuffix {
            get {
                string ret = ResourceManager.GetString("ProductNameSuffix", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ProductNameSuffix is null");
                return ret;
            }
        }
        
        public static string CopyCopiedObjectsOfAll {
            get {
                string ret = ResourceManager.GetString("CopyCopiedObjectsOfAll", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyCopiedObjectsOfAll is null");
                return ret;
            }
        }
        
        public static string CopySummaryCopied {
            get {
                string ret = ResourceManager.GetString("CopySummaryCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryCopied is null");
                return ret;
            }
        }
        
        public static string CopySummaryLosingBinding {
            get {
                string ret = ResourceManager.GetString("CopySummaryLosingBinding", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryLosingBinding is null");
                return ret;
            }
        }
        
        public static string CopySummaryEverythingCopied {
            get {
                string ret = ResourceManager.GetString("CopySummaryEverythingCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryEverythingCopied is null");
                return ret;
            }
        }
        
        public static string InstancesWithTreeCounted {
            get {
                string ret = ResourceManager.GetString("InstancesWithTreeCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InstancesWithTreeCounted is null");
                return ret;
            }
        }
        
        public static string ObjectsCounted {
            get {
                string ret = ResourceManager.GetString("ObjectsCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ObjectsCounted is null");
                return ret;
            }
        }
        
        public static string OtherObjectsCounted {
            get {
                string ret = ResourceManager.GetString("OtherObjectsCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OtherObjectsCounted is null");
                return ret;
            }
        }
        
        public static string ConstructionsCounted {
            get {
                string ret = ResourceManager.GetString("ConstructionsCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionsCounted is null");
                return ret;
            }
        }
        
        public static string CopyOptionDoNotCopy {
            get {
                string ret = ResourceManager.GetString("CopyOptionDoNotCopy", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyOptionDoNotCopy is null");
                return ret;
            }
        }
        
        public static string WithoutConstruction {
            get {
                string ret = ResourceManager.GetString("WithoutConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string WithoutConstruction is null");
                return ret;
            }
        }
        
        public static string CopyPlaceholderMappingNoCandidates {
            get {
                string ret = ResourceManager.GetString("CopyPlaceholderMappingNoCandidates", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyPlaceholderMappingNoCandidates is null");
                return ret;
            }
        }
        
        public static string OptionAligned {
            get {
                string ret = ResourceManager.GetString("OptionAligned", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OptionAligned is null");
                return ret;
            }
        }
        
        public static string CandidateHasMappedInstanceOfProduct {
            get {
                string ret = ResourceManager.GetString("CandidateHasMappedInstanceOfProduct", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CandidateHasMappedInstanceOfProduct is null");
                return ret;
            }
        }
        
        public static string CopyPreviousNotCopied {
            get {
                string ret = ResourceManager.GetString("CopyPreviousNotCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyPreviousNotCopied is null");
                return ret;
            }
        }
        
        public static string PreviousResolution {
            get {
                string ret = ResourceManager.GetString("PreviousResolution", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string PreviousResolution is null");
                return ret;
            }
        }
        
        public static string NestedInSource {
            get {
                string ret = ResourceManager.GetString("NestedInSource", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NestedInSource is null");
                return ret;
            }
        }
        
        public static string CopyReasonPlacementNotSpecified {
            get {
                string ret = ResourceManager.GetString("CopyReasonPlacementNotSpecified", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonPlacementNotSpecified is null");
                return ret;
            }
        }
        
        public static string CopyReasonNoAlignedConstructionAfterShift {
            get {
                string ret = ResourceManager.GetString("CopyReasonNoAlignedConstructionAfterShift", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonNoAlignedConstructionAfterShift is null");
                return ret;
            }
        }
        
        public static string ReasonAmbiguous {
            get {
                string ret = ResourceManager.GetString("ReasonAmbiguous", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReasonAmbiguous is null");
                return ret;
            }
        }
        
        public static string CopyReasonAlignedConstructionHoldsSameProduct {
            get {
                string ret = ResourceManager.GetString("CopyReasonAlignedConstructionHoldsSameProduct", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonAlignedConstructionHoldsSameProduct is null");
                return ret;
            }
        }
        
        public static string CopyReasonNoCandidates {
            get {
                string ret = ResourceManager.GetString("CopyReasonNoCandidates", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonNoCandidates is null");
                return ret;
            }
        }
        
        public static string CopySummaryInCopy {
            get {
                string ret = ResourceManager.GetString("CopySummaryInCopy", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryInCopy is null");
                return ret;
            }
        }
        
        public static string CopySummaryNotCopied {
            get {
                string ret = ResourceManager.GetString("CopySummaryNotCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryNotCopied is null");
                return ret;
            }
        }
        
        public static string CopySummaryRootsNotCopied {
            get {
                string ret = ResourceManager.GetString("CopySummaryRootsNotCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryRootsNotCopied is null");
                return ret;
            }
        }
        
        public static string SummaryObjectsLosingBinding {
            get {
                string ret = ResourceManager.GetString("SummaryObjectsLosingBinding", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SummaryObjectsLosingBinding is null");
                return ret;
            }
        }
        
        public static string CopyListConjunction {
            get {
                string ret = ResourceManager.GetString("CopyListConjunction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyListConjunction is null");
                return ret;
            }
        }
        
        public static string CopyInstancesWithTreeNotCopiedWithoutRoot {
            get {
                string ret = ResourceManager.GetString("CopyInstancesWithTreeNotCopiedWithoutRoot", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyInstancesWithTreeNotCopiedWithoutRoot is null");
                return ret;
            }
        }
        
        public static string CopyInstancesWithTreeNotCopiedWithoutRootNothingCopied {
            get {
                string ret = ResourceManager.GetString("CopyInstancesWithTreeNotCopiedWithoutRootNothingCopied", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyInstancesWithTreeNotCopiedWithoutRootNothingCopied is null");
                return ret;
            }
        }
        
        public static string BindToConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("BindToConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindToConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string MapToConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("MapToConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MapToConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string BindToConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("BindToConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindToConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string MapToConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("MapToConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MapToConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string BindAlreadyOnSelectedConstruction {
            get {
                string ret = ResourceManager.GetString("BindAlreadyOnSelectedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindAlreadyOnSelectedConstruction is null");
                return ret;
            }
        }
        
        public static string BindConstructionSetByOwner {
            get {
                string ret = ResourceManager.GetString("BindConstructionSetByOwner", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindConstructionSetByOwner is null");
                return ret;
            }
        }
        
        public static string BindOwnerBoundHint {
            get {
                string ret = ResourceManager.GetString("BindOwnerBoundHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindOwnerBoundHint is null");
                return ret;
            }
        }
        
        public static string BindOwnerBoundToRemovedConstructionHint {
            get {
                string ret = ResourceManager.GetString("BindOwnerBoundToRemovedConstructionHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindOwnerBoundToRemovedConstructionHint is null");
                return ret;
            }
        }
        
        public static string BindOwnerBoundToRemovedConstructionWithoutNameHint {
            get {
                string ret = ResourceManager.GetString("BindOwnerBoundToRemovedConstructionWithoutNameHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindOwnerBoundToRemovedConstructionWithoutNameHint is null");
                return ret;
            }
        }
        
        public static string BindSummaryBinds {
            get {
                string ret = ResourceManager.GetString("BindSummaryBinds", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindSummaryBinds is null");
                return ret;
            }
        }
        
        public static string BindSummaryUnchanged {
            get {
                string ret = ResourceManager.GetString("BindSummaryUnchanged", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindSummaryUnchanged is null");
                return ret;
            }
        }
        
        public static string BindSummaryNotBound {
            get {
                string ret = ResourceManager.GetString("BindSummaryNotBound", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindSummaryNotBound is null");
                return ret;
            }
        }
        
        public static string BoundToConstruction {
            get {
                string ret = ResourceManager.GetString("BoundToConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BoundToConstruction is null");
                return ret;
            }
        }
        
        public static string MappedToConstruction {
            get {
                string ret = ResourceManager.GetString("MappedToConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappedToConstruction is null");
                return ret;
            }
        }
        
        public static string UnsuitableObjectsCount {
            get {
                string ret = ResourceManager.GetString("UnsuitableObjectsCount", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string UnsuitableObjectsCount is null");
                return ret;
            }
        }
        
        public static string ConstructionNotBindable {
            get {
                string ret = ResourceManager.GetString("ConstructionNotBindable", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionNotBindable is null");
                return ret;
            }
        }
        
        public static string ConstructionNotBindableHint {
            get {
                string ret = ResourceManager.GetString("ConstructionNotBindableHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionNotBindableHint is null");
                return ret;
            }
        }
        
        public static string InstanceWithTreeNotBindable {
            get {
                string ret = ResourceManager.GetString("InstanceWithTreeNotBindable", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InstanceWithTreeNotBindable is null");
                return ret;
            }
        }
        
        public static string InstanceWithTreeNotBindableHint {
            get {
                string ret = ResourceManager.GetString("InstanceWithTreeNotBindableHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InstanceWithTreeNotBindableHint is null");
                return ret;
            }
        }
        
        public static string ObjectNotFound {
            get {
                string ret = ResourceManager.GetString("ObjectNotFound", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ObjectNotFound is null");
                return ret;
            }
        }
        
        public static string NoRootConstruction {
            get {
                string ret = ResourceManager.GetString("NoRootConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NoRootConstruction is null");
                return ret;
            }
        }
        
        public static string SeveralRootConstructions {
            get {
                string ret = ResourceManager.GetString("SeveralRootConstructions", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SeveralRootConstructions is null");
                return ret;
            }
        }
        
        public static string NoSuitableObjects {
            get {
                string ret = ResourceManager.GetString("NoSuitableObjects", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NoSuitableObjects is null");
                return ret;
            }
        }
        
        public static string CannotReadConstructionTree {
            get {
                string ret = ResourceManager.GetString("CannotReadConstructionTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CannotReadConstructionTree is null");
                return ret;
            }
        }
        
        public static string SelectObjectsPrompt {
            get {
                string ret = ResourceManager.GetString("SelectObjectsPrompt", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SelectObjectsPrompt is null");
                return ret;
            }
        }
        
        public static string NoProductInstancesSelected {
            get {
                string ret = ResourceManager.GetString("NoProductInstancesSelected", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NoProductInstancesSelected is null");
                return ret;
            }
        }
        
        public static string MappedToMisalignedConstruction {
            get {
                string ret = ResourceManager.GetString("MappedToMisalignedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappedToMisalignedConstruction is null");
                return ret;
            }
        }
        
        public static string ConstructionsMenu {
            get {
                string ret = ResourceManager.GetString("ConstructionsMenu", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionsMenu is null");
                return ret;
            }
        }
        
        public static string UnbindFromConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("UnbindFromConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string UnbindFromConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string InheritedBinding {
            get {
                string ret = ResourceManager.GetString("InheritedBinding", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InheritedBinding is null");
                return ret;
            }
        }
        
        public static string InheritedBindingWithoutName {
            get {
                string ret = ResourceManager.GetString("InheritedBindingWithoutName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InheritedBindingWithoutName is null");
                return ret;
            }
        }
        
        public static string InheritedBindingHint {
            get {
                string ret = ResourceManager.GetString("InheritedBindingHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InheritedBindingHint is null");
                return ret;
            }
        }
        
        public static string BoundThroughOwnerHint {
            get {
                string ret = ResourceManager.GetString("BoundThroughOwnerHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BoundThroughOwnerHint is null");
                return ret;
            }
        }
        
        public static string BoundToRemovedConstruction {
            get {
                string ret = ResourceManager.GetString("BoundToRemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BoundToRemovedConstruction is null");
                return ret;
            }
        }
        
        public static string MappedToRemovedConstruction {
            get {
                string ret = ResourceManager.GetString("MappedToRemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappedToRemovedConstruction is null");
                return ret;
            }
        }
        
        public static string BoundToRemovedConstructionWithoutName {
            get {
                string ret = ResourceManager.GetString("BoundToRemovedConstructionWithoutName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BoundToRemovedConstructionWithoutName is null");
                return ret;
            }
        }
        
        public static string MappedToRemovedConstructionWithoutName {
            get {
                string ret = ResourceManager.GetString("MappedToRemovedConstructionWithoutName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappedToRemovedConstructionWithoutName is null");
                return ret;
            }
        }
        
        public static string InheritedBindingToRemovedConstruction {
            get {
                string ret = ResourceManager.GetString("InheritedBindingToRemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string InheritedBindingToRemovedConstruction is null");
                return ret;
            }
        }
        
        public static string CopySummaryObjectsBoundToRemovedConstruction {
            get {
                string ret = ResourceManager.GetString("CopySummaryObjectsBoundToRemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryObjectsBoundToRemovedConstruction is null");
                return ret;
            }
        }
        
        public static string CopySummaryObjectsMappedToRemovedConstruction {
            get {
                string ret = ResourceManager.GetString("CopySummaryObjectsMappedToRemovedConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopySummaryObjectsMappedToRemovedConstruction is null");
                return ret;
            }
        }
        
        public static string CopyReasonMappedToRemovedConstructionWithoutName {
            get {
                string ret = ResourceManager.GetString("CopyReasonMappedToRemovedConstructionWithoutName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonMappedToRemovedConstructionWithoutName is null");
                return ret;
            }
        }
        
        public static string PlaceholderNotFoundBindingKept {
            get {
                string ret = ResourceManager.GetString("PlaceholderNotFoundBindingKept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string PlaceholderNotFoundBindingKept is null");
                return ret;
            }
        }
        
        public static string PlaceholderAmbiguousBindingKept {
            get {
                string ret = ResourceManager.GetString("PlaceholderAmbiguousBindingKept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string PlaceholderAmbiguousBindingKept is null");
                return ret;
            }
        }
        
        public static string ResolutionBindingKept {
            get {
                string ret = ResourceManager.GetString("ResolutionBindingKept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ResolutionBindingKept is null");
                return ret;
            }
        }
        
        public static string NotMapped {
            get {
                string ret = ResourceManager.GetString("NotMapped", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NotMapped is null");
                return ret;
            }
        }
        
        public static string SelectInstanceWithTreePrompt {
            get {
                string ret = ResourceManager.GetString("SelectInstanceWithTreePrompt", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SelectInstanceWithTreePrompt is null");
                return ret;
            }
        }
        
        public static string SelectSingleInstanceWithTree {
            get {
                string ret = ResourceManager.GetString("SelectSingleInstanceWithTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SelectSingleInstanceWithTree is null");
                return ret;
            }
        }
        
        public static string NoConstructionForMapping {
            get {
                string ret = ResourceManager.GetString("NoConstructionForMapping", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NoConstructionForMapping is null");
                return ret;
            }
        }
        
        public static string MapNestedObjectsHeader {
            get {
                string ret = ResourceManager.GetString("MapNestedObjectsHeader", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MapNestedObjectsHeader is null");
                return ret;
            }
        }
        
        public static string OptionByCurrentConstruction {
            get {
                string ret = ResourceManager.GetString("OptionByCurrentConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OptionByCurrentConstruction is null");
                return ret;
            }
        }
        
        public static string CopyReasonCurrentConstructionHoldsSameProduct {
            get {
                string ret = ResourceManager.GetString("CopyReasonCurrentConstructionHoldsSameProduct", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonCurrentConstructionHoldsSameProduct is null");
                return ret;
            }
        }
        
        public static string CopyPlacementByCurrentConstruction {
            get {
                string ret = ResourceManager.GetString("CopyPlacementByCurrentConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyPlacementByCurrentConstruction is null");
                return ret;
            }
        }
        
        public static string CopyReasonCurrentConstructionNeedsShift {
            get {
                string ret = ResourceManager.GetString("CopyReasonCurrentConstructionNeedsShift", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyReasonCurrentConstructionNeedsShift is null");
                return ret;
            }
        }
        
        public static string CopyAutoShiftedToCurrentConstruction {
            get {
                string ret = ResourceManager.GetString("CopyAutoShiftedToCurrentConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyAutoShiftedToCurrentConstruction is null");
                return ret;
            }
        }
        
        public static string CopyAutoShiftedToSingleConstruction {
            get {
                string ret = ResourceManager.GetString("CopyAutoShiftedToSingleConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CopyAutoShiftedToSingleConstruction is null");
                return ret;
            }
        }
        
        public static string SourceNameOfNestedObjects {
            get {
                string ret = ResourceManager.GetString("SourceNameOfNestedObjects", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SourceNameOfNestedObjects is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsWhatToDo {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsWhatToDo", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsWhatToDo is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsWindowTitle {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsWindowTitle is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsHint {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsHint is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsConvert {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsConvert", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsConvert is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsMerge {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsMerge", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsMerge is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsMergeNote {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsMergeNote", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsMergeNote is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsMakeTypical {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsMakeTypical", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsMakeTypical is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsMakeTypicalNote {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsMakeTypicalNote", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsMakeTypicalNote is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsRestoreInitialProposal {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsRestoreInitialProposal", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsRestoreInitialProposal is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsRestoreInitialProposalHint {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsRestoreInitialProposalHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsRestoreInitialProposalHint is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsTypicalLevelLabel {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsTypicalLevelLabel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsTypicalLevelLabel is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNumberedTypicalLevelLabel {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNumberedTypicalLevelLabel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNumberedTypicalLevelLabel is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsConstructionChoice {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsConstructionChoice", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsConstructionChoice is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsLevelChoice {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsLevelChoice", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsLevelChoice is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNewLevelKeepingStart {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNewLevelKeepingStart", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNewLevelKeepingStart is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNewLevelSharedWith {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNewLevelSharedWith", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNewLevelSharedWith is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsPlanStartFromBuilding {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsPlanStartFromBuilding", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsPlanStartFromBuilding is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsPlanStartFrom {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsPlanStartFrom", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsPlanStartFrom is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsOwnLevel {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsOwnLevel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsOwnLevel is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsSelectConstruction {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsSelectConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsSelectConstruction is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsSelected {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsSelected", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsSelected is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingConstruction {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingConstruction is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsElevation {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsElevation", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsElevation is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNewLevel {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNewLevel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNewLevel is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNewBuilding {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNewBuilding", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNewBuilding is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNewSite {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNewSite", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNewSite is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingKind {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingKind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingKind is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsReplacedOldLevels {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsReplacedOldLevels", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsReplacedOldLevels is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsReplacedOldBuildings {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsReplacedOldBuildings", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsReplacedOldBuildings is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsQuotedName {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsQuotedName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsQuotedName is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsProductColumn {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsProductColumn", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsProductColumn is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsRootConstructionColumn {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsRootConstructionColumn", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsRootConstructionColumn is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsSeparate {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsSeparate", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsSeparate is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsSeparateHint {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsSeparateHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsSeparateHint is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsSeparateLevelHint {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsSeparateLevelHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsSeparateLevelHint is null");
                return ret;
            }
        }
        
        public static string OldLevelsNotification {
            get {
                string ret = ResourceManager.GetString("OldLevelsNotification", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OldLevelsNotification is null");
                return ret;
            }
        }
        
        public static string CannotReadOldLevels {
            get {
                string ret = ResourceManager.GetString("CannotReadOldLevels", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CannotReadOldLevels is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsChangingConstruction {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsChangingConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsChangingConstruction is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsChangedExistingNotice {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsChangedExistingNotice", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsChangedExistingNotice is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsShowOnlyThem {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsShowOnlyThem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsShowOnlyThem is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsShowAll {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsShowAll", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsShowAll is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsWillBeCreated {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsWillBeCreated", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsWillBeCreated is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNothingNew {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNothingNew", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNothingNew is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingBuildingChanges {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingBuildingChanges", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingBuildingChanges is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingLevelChanges {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingLevelChanges", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingLevelChanges is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingCustomConstructionChanges {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingCustomConstructionChanges", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingCustomConstructionChanges is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingSiteChanges {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingSiteChanges", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingSiteChanges is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsExistingBuildingSectionChanges {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsExistingBuildingSectionChanges", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsExistingBuildingSectionChanges is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsBecomesRootOfProducts {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsBecomesRootOfProducts", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsBecomesRootOfProducts is null");
                return ret;
            }
        }
        
        public static string BuildingsCounted {
            get {
                string ret = ResourceManager.GetString("BuildingsCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BuildingsCounted is null");
                return ret;
            }
        }
        
        public static string LevelsCounted {
            get {
                string ret = ResourceManager.GetString("LevelsCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string LevelsCounted is null");
                return ret;
            }
        }
        
        public static string OpenViewToConvertOldLevels {
            get {
                string ret = ResourceManager.GetString("OpenViewToConvertOldLevels", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OpenViewToConvertOldLevels is null");
                return ret;
            }
        }
        
        public static string SitesCounted {
            get {
                string ret = ResourceManager.GetString("SitesCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string SitesCounted is null");
                return ret;
            }
        }
        
        public static string LevelsAddedCounted {
            get {
                string ret = ResourceManager.GetString("LevelsAddedCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string LevelsAddedCounted is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsNothingToConvert {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsNothingToConvert", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsNothingToConvert is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsReferencesOnlyNotConvertedHint {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsReferencesOnlyNotConvertedHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsReferencesOnlyNotConvertedHint is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsUnnamedConstructions {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsUnnamedConstructions", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsUnnamedConstructions is null");
                return ret;
            }
        }
        
        public static string ConvertOldLevelsEnterName {
            get {
                string ret = ResourceManager.GetString("ConvertOldLevelsEnterName", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConvertOldLevelsEnterName is null");
                return ret;
            }
        }
        
        public static string OldLevelReferencesNotification {
            get {
                string ret = ResourceManager.GetString("OldLevelReferencesNotification", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OldLevelReferencesNotification is null");
                return ret;
            }
        }
        
        public static string OldLevelProductsNotification {
            get {
                string ret = ResourceManager.GetString("OldLevelProductsNotification", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OldLevelProductsNotification is null");
                return ret;
            }
        }
        
        public static string RemoveOldLevelProducts {
            get {
                string ret = ResourceManager.GetString("RemoveOldLevelProducts", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string RemoveOldLevelProducts is null");
                return ret;
            }
        }
        
        public static string OpenViewToRemoveOldLevelProducts {
            get {
                string ret = ResourceManager.GetString("OpenViewToRemoveOldLevelProducts", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string OpenViewToRemoveOldLevelProducts is null");
                return ret;
            }
        }
        
        public static string UniversalAddConstructionCadCommand {
            get {
                string ret = ResourceManager.GetString("UniversalAddConstructionCadCommand", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string UniversalAddConstructionCadCommand is null");
                return ret;
            }
        }
        
        public static string ConstructionMappingsFixCommand {
            get {
                string ret = ResourceManager.GetString("ConstructionMappingsFixCommand", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionMappingsFixCommand is null");
                return ret;
            }
        }
        
        public static string ConstructionMappingsFixWindowTitle {
            get {
                string ret = ResourceManager.GetString("ConstructionMappingsFixWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionMappingsFixWindowTitle is null");
                return ret;
            }
        }
        
        public static string ConstructionBindingsFixCommand {
            get {
                string ret = ResourceManager.GetString("ConstructionBindingsFixCommand", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionBindingsFixCommand is null");
                return ret;
            }
        }
        
        public static string ConstructionBindingsFixWindowTitle {
            get {
                string ret = ResourceManager.GetString("ConstructionBindingsFixWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionBindingsFixWindowTitle is null");
                return ret;
            }
        }
        
        public static string FixColumnObject {
            get {
                string ret = ResourceManager.GetString("FixColumnObject", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixColumnObject is null");
                return ret;
            }
        }
        
        public static string FixColumnObjects {
            get {
                string ret = ResourceManager.GetString("FixColumnObjects", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixColumnObjects is null");
                return ret;
            }
        }
        
        public static string FixColumnProblem {
            get {
                string ret = ResourceManager.GetString("FixColumnProblem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixColumnProblem is null");
                return ret;
            }
        }
        
        public static string FixColumnMapTo {
            get {
                string ret = ResourceManager.GetString("FixColumnMapTo", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixColumnMapTo is null");
                return ret;
            }
        }
        
        public static string FixColumnBindTo {
            get {
                string ret = ResourceManager.GetString("FixColumnBindTo", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixColumnBindTo is null");
                return ret;
            }
        }
        
        public static string FixOptionKeep {
            get {
                string ret = ResourceManager.GetString("FixOptionKeep", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOptionKeep is null");
                return ret;
            }
        }
        
        public static string FixOptionUnbind {
            get {
                string ret = ResourceManager.GetString("FixOptionUnbind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOptionUnbind is null");
                return ret;
            }
        }
        
        public static string FixOptionCurrentMapping {
            get {
                string ret = ResourceManager.GetString("FixOptionCurrentMapping", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOptionCurrentMapping is null");
                return ret;
            }
        }
        
        public static string FixOptionRemoveObject {
            get {
                string ret = ResourceManager.GetString("FixOptionRemoveObject", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOptionRemoveObject is null");
                return ret;
            }
        }
        
        public static string MappingProblemNotMapped {
            get {
                string ret = ResourceManager.GetString("MappingProblemNotMapped", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemNotMapped is null");
                return ret;
            }
        }
        
        public static string MappingProblemConstructionRemoved {
            get {
                string ret = ResourceManager.GetString("MappingProblemConstructionRemoved", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemConstructionRemoved is null");
                return ret;
            }
        }
        
        public static string MappingProblemRootConstructionReplaced {
            get {
                string ret = ResourceManager.GetString("MappingProblemRootConstructionReplaced", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemRootConstructionReplaced is null");
                return ret;
            }
        }
        
        public static string MappingProblemShifted {
            get {
                string ret = ResourceManager.GetString("MappingProblemShifted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemShifted is null");
                return ret;
            }
        }
        
        public static string MappingProblemTurned {
            get {
                string ret = ResourceManager.GetString("MappingProblemTurned", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemTurned is null");
                return ret;
            }
        }
        
        public static string MappingProblemTwoInstancesOnConstruction {
            get {
                string ret = ResourceManager.GetString("MappingProblemTwoInstancesOnConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemTwoInstancesOnConstruction is null");
                return ret;
            }
        }
        
        public static string MappingProblemInstancesOnConstruction {
            get {
                string ret = ResourceManager.GetString("MappingProblemInstancesOnConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingProblemInstancesOnConstruction is null");
                return ret;
            }
        }
        
        public static string ProductInstancesCounted {
            get {
                string ret = ResourceManager.GetString("ProductInstancesCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ProductInstancesCounted is null");
                return ret;
            }
        }
        
        public static string MappingConstructionMissingInTree {
            get {
                string ret = ResourceManager.GetString("MappingConstructionMissingInTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string MappingConstructionMissingInTree is null");
                return ret;
            }
        }
        
        public static string FixOutcomeMoves {
            get {
                string ret = ResourceManager.GetString("FixOutcomeMoves", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeMoves is null");
                return ret;
            }
        }
        
        public static string FixOutcomeTurns {
            get {
                string ret = ResourceManager.GetString("FixOutcomeTurns", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeTurns is null");
                return ret;
            }
        }
        
        public static string FixOutcomeStays {
            get {
                string ret = ResourceManager.GetString("FixOutcomeStays", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeStays is null");
                return ret;
            }
        }
        
        public static string FixOutcomeChoosePlace {
            get {
                string ret = ResourceManager.GetString("FixOutcomeChoosePlace", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeChoosePlace is null");
                return ret;
            }
        }
        
        public static string FixOutcomeRemoved {
            get {
                string ret = ResourceManager.GetString("FixOutcomeRemoved", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeRemoved is null");
                return ret;
            }
        }
        
        public static string FixOutcomeRemainsAlone {
            get {
                string ret = ResourceManager.GetString("FixOutcomeRemainsAlone", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeRemainsAlone is null");
                return ret;
            }
        }
        
        public static string FixHintRemoveExtraInstance {
            get {
                string ret = ResourceManager.GetString("FixHintRemoveExtraInstance", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixHintRemoveExtraInstance is null");
                return ret;
            }
        }
        
        public static string FixHintChooseOtherPlaceOrRemoveInstance {
            get {
                string ret = ResourceManager.GetString("FixHintChooseOtherPlaceOrRemoveInstance", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixHintChooseOtherPlaceOrRemoveInstance is null");
                return ret;
            }
        }
        
        public static string FixHintPlaceSharedChooseOtherOrRemove {
            get {
                string ret = ResourceManager.GetString("FixHintPlaceSharedChooseOtherOrRemove", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixHintPlaceSharedChooseOtherOrRemove is null");
                return ret;
            }
        }
        
        public static string FixHintPlaceSharedRemove {
            get {
                string ret = ResourceManager.GetString("FixHintPlaceSharedRemove", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixHintPlaceSharedRemove is null");
                return ret;
            }
        }
        
        public static string FixHintChooseCurrentPlaceToAlign {
            get {
                string ret = ResourceManager.GetString("FixHintChooseCurrentPlaceToAlign", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixHintChooseCurrentPlaceToAlign is null");
                return ret;
            }
        }
        
        public static string FixNestedBindingsFollow {
            get {
                string ret = ResourceManager.GetString("FixNestedBindingsFollow", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixNestedBindingsFollow is null");
                return ret;
            }
        }
        
        public static string FixNestedBindingsFollowExcept {
            get {
                string ret = ResourceManager.GetString("FixNestedBindingsFollowExcept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixNestedBindingsFollowExcept is null");
                return ret;
            }
        }
        
        public static string NestedObjectsBecomingUnboundCounted {
            get {
                string ret = ResourceManager.GetString("NestedObjectsBecomingUnboundCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NestedObjectsBecomingUnboundCounted is null");
                return ret;
            }
        }
        
        public static string ConstructionMappingsFixSummary {
            get {
                string ret = ResourceManager.GetString("ConstructionMappingsFixSummary", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionMappingsFixSummary is null");
                return ret;
            }
        }
        
        public static string ConstructionMappingsFixSummaryWithRemovals {
            get {
                string ret = ResourceManager.GetString("ConstructionMappingsFixSummaryWithRemovals", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionMappingsFixSummaryWithRemovals is null");
                return ret;
            }
        }
        
        public static string ConstructionMappingsFixAccept {
            get {
                string ret = ResourceManager.GetString("ConstructionMappingsFixAccept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionMappingsFixAccept is null");
                return ret;
            }
        }
        
        public static string BindingProblemConstructionRemoved {
            get {
                string ret = ResourceManager.GetString("BindingProblemConstructionRemoved", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindingProblemConstructionRemoved is null");
                return ret;
            }
        }
        
        public static string BindingProblemBoundToInsertedTree {
            get {
                string ret = ResourceManager.GetString("BindingProblemBoundToInsertedTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string BindingProblemBoundToInsertedTree is null");
                return ret;
            }
        }
        
        public static string FixBoundObjects {
            get {
                string ret = ResourceManager.GetString("FixBoundObjects", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixBoundObjects is null");
                return ret;
            }
        }
        
        public static string FixOutcomeSuggestedByHeight {
            get {
                string ret = ResourceManager.GetString("FixOutcomeSuggestedByHeight", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeSuggestedByHeight is null");
                return ret;
            }
        }
        
        public static string FixOutcomeBecomeUnbound {
            get {
                string ret = ResourceManager.GetString("FixOutcomeBecomeUnbound", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeBecomeUnbound is null");
                return ret;
            }
        }
        
        public static string FixOutcomeChooseConstruction {
            get {
                string ret = ResourceManager.GetString("FixOutcomeChooseConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string FixOutcomeChooseConstruction is null");
                return ret;
            }
        }
        
        public static string ConstructionBindingsFixSummary {
            get {
                string ret = ResourceManager.GetString("ConstructionBindingsFixSummary", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionBindingsFixSummary is null");
                return ret;
            }
        }
        
        public static string ConstructionBindingsFixAccept {
            get {
                string ret = ResourceManager.GetString("ConstructionBindingsFixAccept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ConstructionBindingsFixAccept is null");
                return ret;
            }
        }
        
        public static string NothingToRemap {
            get {
                string ret = ResourceManager.GetString("NothingToRemap", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NothingToRemap is null");
                return ret;
            }
        }
        
        public static string NothingToRebind {
            get {
                string ret = ResourceManager.GetString("NothingToRebind", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NothingToRebind is null");
                return ret;
            }
        }
        
        public static string CannotReadObjectsBoundOutsideTree {
            get {
                string ret = ResourceManager.GetString("CannotReadObjectsBoundOutsideTree", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string CannotReadObjectsBoundOutsideTree is null");
                return ret;
            }
        }
        
        public static string NothingToFix {
            get {
                string ret = ResourceManager.GetString("NothingToFix", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string NothingToFix is null");
                return ret;
            }
        }
        
        public static string ReplaceRootConstructionMenuItem {
            get {
                string ret = ResourceManager.GetString("ReplaceRootConstructionMenuItem", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootConstructionMenuItem is null");
                return ret;
            }
        }
        
        public static string ReplaceRootConstructionCommand {
            get {
                string ret = ResourceManager.GetString("ReplaceRootConstructionCommand", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootConstructionCommand is null");
                return ret;
            }
        }
        
        public static string ReplaceRootConstructionWindowTitle {
            get {
                string ret = ResourceManager.GetString("ReplaceRootConstructionWindowTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootConstructionWindowTitle is null");
                return ret;
            }
        }
        
        public static string ReplaceRootNoCandidates {
            get {
                string ret = ResourceManager.GetString("ReplaceRootNoCandidates", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootNoCandidates is null");
                return ret;
            }
        }
        
        public static string ReplaceRootNewRootLabel {
            get {
                string ret = ResourceManager.GetString("ReplaceRootNewRootLabel", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootNewRootLabel is null");
                return ret;
            }
        }
        
        public static string ReplaceRootCurrentRoot {
            get {
                string ret = ResourceManager.GetString("ReplaceRootCurrentRoot", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootCurrentRoot is null");
                return ret;
            }
        }
        
        public static string ReplaceRootChoose {
            get {
                string ret = ResourceManager.GetString("ReplaceRootChoose", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootChoose is null");
                return ret;
            }
        }
        
        public static string ReplaceRootNoPair {
            get {
                string ret = ResourceManager.GetString("ReplaceRootNoPair", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootNoPair is null");
                return ret;
            }
        }
        
        public static string ReplaceRootNoPairTitle {
            get {
                string ret = ResourceManager.GetString("ReplaceRootNoPairTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootNoPairTitle is null");
                return ret;
            }
        }
        
        public static string ReplaceRootColumnConstruction {
            get {
                string ret = ResourceManager.GetString("ReplaceRootColumnConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootColumnConstruction is null");
                return ret;
            }
        }
        
        public static string ReplaceRootColumnPair {
            get {
                string ret = ResourceManager.GetString("ReplaceRootColumnPair", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootColumnPair is null");
                return ret;
            }
        }
        
        public static string ReplaceRootOnlySameProductHint {
            get {
                string ret = ResourceManager.GetString("ReplaceRootOnlySameProductHint", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootOnlySameProductHint is null");
                return ret;
            }
        }
        
        public static string ReplaceRootMappedProductMissing {
            get {
                string ret = ResourceManager.GetString("ReplaceRootMappedProductMissing", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootMappedProductMissing is null");
                return ret;
            }
        }
        
        public static string ReplaceRootMappedProductMissingSeveral {
            get {
                string ret = ResourceManager.GetString("ReplaceRootMappedProductMissingSeveral", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootMappedProductMissingSeveral is null");
                return ret;
            }
        }
        
        public static string ReplaceRootChoosePlaceForMapped {
            get {
                string ret = ResourceManager.GetString("ReplaceRootChoosePlaceForMapped", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootChoosePlaceForMapped is null");
                return ret;
            }
        }
        
        public static string ReplaceRootChoosePlaceForMappedSeveral {
            get {
                string ret = ResourceManager.GetString("ReplaceRootChoosePlaceForMappedSeveral", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootChoosePlaceForMappedSeveral is null");
                return ret;
            }
        }
        
        public static string ReplaceRootObjectsBecomeUnboundCounted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootObjectsBecomeUnboundCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootObjectsBecomeUnboundCounted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootObjectsMove {
            get {
                string ret = ResourceManager.GetString("ReplaceRootObjectsMove", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootObjectsMove is null");
                return ret;
            }
        }
        
        public static string ReplaceRootViewSingle {
            get {
                string ret = ResourceManager.GetString("ReplaceRootViewSingle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootViewSingle is null");
                return ret;
            }
        }
        
        public static string ReplaceRootViewsSeveral {
            get {
                string ret = ResourceManager.GetString("ReplaceRootViewsSeveral", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootViewsSeveral is null");
                return ret;
            }
        }
        
        public static string ReplaceRootSetByFormula {
            get {
                string ret = ResourceManager.GetString("ReplaceRootSetByFormula", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootSetByFormula is null");
                return ret;
            }
        }
        
        public static string ReplaceRootCurrentConstructionLost {
            get {
                string ret = ResourceManager.GetString("ReplaceRootCurrentConstructionLost", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootCurrentConstructionLost is null");
                return ret;
            }
        }
        
        public static string ReplaceRootVisibleConstructionsExclusionLost {
            get {
                string ret = ResourceManager.GetString("ReplaceRootVisibleConstructionsExclusionLost", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootVisibleConstructionsExclusionLost is null");
                return ret;
            }
        }
        
        public static string ReplaceRootCurrentConstructionMoves {
            get {
                string ret = ResourceManager.GetString("ReplaceRootCurrentConstructionMoves", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootCurrentConstructionMoves is null");
                return ret;
            }
        }
        
        public static string ReplaceRootVisibleConstructionsExclusionMoves {
            get {
                string ret = ResourceManager.GetString("ReplaceRootVisibleConstructionsExclusionMoves", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootVisibleConstructionsExclusionMoves is null");
                return ret;
            }
        }
        
        public static string ReplaceRootMappingMoves {
            get {
                string ret = ResourceManager.GetString("ReplaceRootMappingMoves", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootMappingMoves is null");
                return ret;
            }
        }
        
        public static string ReplaceRootValuesTransferred {
            get {
                string ret = ResourceManager.GetString("ReplaceRootValuesTransferred", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootValuesTransferred is null");
                return ret;
            }
        }
        
        public static string ReplaceRootValuesNotTransferred {
            get {
                string ret = ResourceManager.GetString("ReplaceRootValuesNotTransferred", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootValuesNotTransferred is null");
                return ret;
            }
        }
        
        public static string ReplaceRootValuesNotTransferredOtherConstruction {
            get {
                string ret = ResourceManager.GetString("ReplaceRootValuesNotTransferredOtherConstruction", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootValuesNotTransferredOtherConstruction is null");
                return ret;
            }
        }
        
        public static string ReplaceRootValuesNotTransferredConflict {
            get {
                string ret = ResourceManager.GetString("ReplaceRootValuesNotTransferredConflict", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootValuesNotTransferredConflict is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPropertyWithValue {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPropertyWithValue", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPropertyWithValue is null");
                return ret;
            }
        }
        
        public static string EmptyValue {
            get {
                string ret = ResourceManager.GetString("EmptyValue", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string EmptyValue is null");
                return ret;
            }
        }
        
        public static string ReplaceRootFormulasStopEvaluating {
            get {
                string ret = ResourceManager.GetString("ReplaceRootFormulasStopEvaluating", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootFormulasStopEvaluating is null");
                return ret;
            }
        }
        
        public static string ReplaceRootFormulaValueChanges {
            get {
                string ret = ResourceManager.GetString("ReplaceRootFormulaValueChanges", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootFormulaValueChanges is null");
                return ret;
            }
        }
        
        public static string ReplaceRootFormulaValueWillChange {
            get {
                string ret = ResourceManager.GetString("ReplaceRootFormulaValueWillChange", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootFormulaValueWillChange is null");
                return ret;
            }
        }
        
        public static string ReplaceRootFormulasSameValuesCounted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootFormulasSameValuesCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootFormulasSameValuesCounted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootFormulasWillReadCounted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootFormulasWillReadCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootFormulasWillReadCounted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootFormulasReadPair {
            get {
                string ret = ResourceManager.GetString("ReplaceRootFormulasReadPair", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootFormulasReadPair is null");
                return ret;
            }
        }
        
        public static string ReplaceRootMoreLines {
            get {
                string ret = ResourceManager.GetString("ReplaceRootMoreLines", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootMoreLines is null");
                return ret;
            }
        }
        
        public static string ReplaceRootReferencesLostCounted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootReferencesLostCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootReferencesLostCounted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootNoReferences {
            get {
                string ret = ResourceManager.GetString("ReplaceRootNoReferences", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootNoReferences is null");
                return ret;
            }
        }
        
        public static string ReplaceRootShifted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootShifted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootShifted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootShiftHigher {
            get {
                string ret = ResourceManager.GetString("ReplaceRootShiftHigher", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootShiftHigher is null");
                return ret;
            }
        }
        
        public static string ReplaceRootShiftLower {
            get {
                string ret = ResourceManager.GetString("ReplaceRootShiftLower", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootShiftLower is null");
                return ret;
            }
        }
        
        public static string ReplaceRootShiftInPlan {
            get {
                string ret = ResourceManager.GetString("ReplaceRootShiftInPlan", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootShiftInPlan is null");
                return ret;
            }
        }
        
        public static string ReplaceRootShiftTurned {
            get {
                string ret = ResourceManager.GetString("ReplaceRootShiftTurned", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootShiftTurned is null");
                return ret;
            }
        }
        
        public static string ReplaceRootShiftTilted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootShiftTilted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootShiftTilted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionTitle {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionTitle", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionTitle is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionByPair {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionByPair", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionByPair is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionWithoutPair {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionWithoutPair", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionWithoutPair is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionX {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionX", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionX is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionY {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionY", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionY is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionZ {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionZ", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionZ is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionRotation {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionRotation", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionRotation is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionWas {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionWas", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionWas is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPositionBecomes {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPositionBecomes", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPositionBecomes is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPlanWas {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPlanWas", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPlanWas is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPlanBecomes {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPlanBecomes", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPlanBecomes is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPlanShift {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPlanShift", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPlanShift is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPlanTopView {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPlanTopView", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPlanTopView is null");
                return ret;
            }
        }
        
        public static string ReplaceRootPlanSamePlace {
            get {
                string ret = ResourceManager.GetString("ReplaceRootPlanSamePlace", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootPlanSamePlace is null");
                return ret;
            }
        }
        
        public static string ReplaceRootInsertionOwners {
            get {
                string ret = ResourceManager.GetString("ReplaceRootInsertionOwners", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootInsertionOwners is null");
                return ret;
            }
        }
        
        public static string ReplaceRootCannotReplace {
            get {
                string ret = ResourceManager.GetString("ReplaceRootCannotReplace", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootCannotReplace is null");
                return ret;
            }
        }
        
        public static string ReplaceRootSummaryMovedCounted {
            get {
                string ret = ResourceManager.GetString("ReplaceRootSummaryMovedCounted", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootSummaryMovedCounted is null");
                return ret;
            }
        }
        
        public static string ReplaceRootSummaryWithUnbound {
            get {
                string ret = ResourceManager.GetString("ReplaceRootSummaryWithUnbound", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootSummaryWithUnbound is null");
                return ret;
            }
        }
        
        public static string ReplaceRootAccept {
            get {
                string ret = ResourceManager.GetString("ReplaceRootAccept", resourceCulture);
                if (object.ReferenceEquals(ret, null))
                    throw new global::System.NullReferenceException("Resource string ReplaceRootAccept is null");
                return ret;
            }
        }
    }
}
