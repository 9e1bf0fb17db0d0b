namespace Eldeza.TableView.Visualization.Implementation.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан генератором StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Strings {
        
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.TableView.Visualization.Implementation.Resources.Strings", typeof(Strings).Assembly);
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на There are some errors in the table view structure..
        /// </summary>
        public static string ChildrenHaveErrors {
            get {
                return ResourceManager.GetString("ChildrenHaveErrors", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ChildrenHaveErrors)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Column name is not supported due to unexpected reason: {error}.
        /// </summary>
        public static string ColumnNameIsNotSupportedDueToUnexpectedReason(object error) {
            Guard.ThrowIf.Argument.IsNull(error, nameof(error));
            var __resource = ResourceManager.GetString("ColumnNameIsNotSupportedDueToUnexpectedReason", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ColumnNameIsNotSupportedDueToUnexpectedReason)} is null");
            var __invariantArgs = new System.Collections.Generic.Dictionary<string, int>() {
                    { nameof(error), 0 }
                };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(__resource, __invariantArgs), error);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The specified column name is not unique..
        /// </summary>
        public static string ColumnNameIsNotUniqueError {
            get {
                return ResourceManager.GetString("ColumnNameIsNotUniqueError", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ColumnNameIsNotUniqueError)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Column name can not be empty..
        /// </summary>
        public static string EmptyColumnNameError {
            get {
                return ResourceManager.GetString("EmptyColumnNameError", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(EmptyColumnNameError)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Filter.
        /// </summary>
        public static string Filter {
            get {
                return ResourceManager.GetString("Filter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(Filter)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Filters in some groups and sub-groups will be moved to the added group..
        /// </summary>
        public static string FiltersWillBeMovedToAddedGroup {
            get {
                return ResourceManager.GetString("FiltersWillBeMovedToAddedGroup", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FiltersWillBeMovedToAddedGroup)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Filters in some groups and sub-groups will be removed..
        /// </summary>
        public static string FiltersWillBeRemoved {
            get {
                return ResourceManager.GetString("FiltersWillBeRemoved", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FiltersWillBeRemoved)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на It is prohibited to use counters in a mask..
        /// </summary>
        public static string ItIsProhibitedToUseCountersInAMask {
            get {
                return ResourceManager.GetString("ItIsProhibitedToUseCountersInAMask", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(ItIsProhibitedToUseCountersInAMask)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loading....
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(Loading)} is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на New column.
        /// </summary>
        public static string NewColumn {
            get {
                return ResourceManager.GetString("NewColumn", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NewColumn)} is null");
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на New group.
        /// </summary>
        public static string NewGroup {
            get {
                return ResourceManager.GetString("NewGroup", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(NewGroup)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Output data.
        /// </summary>
        public static string OutputData {
            get {
                return ResourceManager.GetString("OutputData", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OutputData)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sum element is missing. You will need to create the target table column manually..
        /// </summary>
        public static string SumElementIsMissing {
            get {
                return ResourceManager.GetString("SumElementIsMissing", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(SumElementIsMissing)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table shape.
        /// </summary>
        public static string TableShape {
            get {
                return ResourceManager.GetString("TableShape", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableShape)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table structure.
        /// </summary>
        public static string TableStructure {
            get {
                return ResourceManager.GetString("TableStructure", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(TableStructure)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на A specified property is missing..
        /// </summary>
        public static string PropertyIsAbsent {
            get {
                return ResourceManager.GetString("PropertyIsAbsent", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PropertyIsAbsent)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Unknown column.
        /// </summary>
        public static string UnknownColumn {
            get {
                return ResourceManager.GetString("UnknownColumn", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(UnknownColumn)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Information.
        /// </summary>
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(Information)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Sub-group contains filters.
        /// </summary>
        public static string SubgroupHasFilters {
            get {
                return ResourceManager.GetString("SubgroupHasFilters", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(SubgroupHasFilters)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на First group must have StartingOverPolicy..
        /// </summary>
        public static string FirstGroupMustHaveStartingOverPolicy {
            get {
                return ResourceManager.GetString("FirstGroupMustHaveStartingOverPolicy", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(FirstGroupMustHaveStartingOverPolicy)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The mask contains a reference to the unknown parameter..
        /// </summary>
        public static string MaskContainsAnUnknownParameter {
            get {
                return ResourceManager.GetString("MaskContainsAnUnknownParameter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MaskContainsAnUnknownParameter)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Data in the corresponding column of the source table will be deleted..
        /// </summary>
        public static string OldColumnDataWillBeDeleted {
            get {
                return ResourceManager.GetString("OldColumnDataWillBeDeleted", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(OldColumnDataWillBeDeleted)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The mask contains a reference to the unknown counter..
        /// </summary>
        public static string MaskContainsAnUnknownCounter {
            get {
                return ResourceManager.GetString("MaskContainsAnUnknownCounter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MaskContainsAnUnknownCounter)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The post-summation mask contains a reference to the unknown counter..
        /// </summary>
        public static string PostsummationMaskContainsAnUnknownCounter {
            get {
                return ResourceManager.GetString("PostsummationMaskContainsAnUnknownCounter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PostsummationMaskContainsAnUnknownCounter)} is null");
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The mask contains unavailable artifacts..
        /// </summary>
        public static string MaskContainsUnavailableElements {
            get {
                return ResourceManager.GetString("MaskContainsUnavailableElements", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(MaskContainsUnavailableElements)} is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Copy filter.
        /// </summary>
        public static string CopyFilter {
            get {
                return ResourceManager.GetString("CopyFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(CopyFilter)} is null");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paste filter.
        /// </summary>
        public static string PasteFilter {
            get {
                return ResourceManager.GetString("PasteFilter", resourceCulture) ?? throw new NullReferenceException($"Resource string {nameof(PasteFilter)} is null");
            }
        }
    }
}
