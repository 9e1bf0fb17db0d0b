namespace Eldeza.IfcMapping.Visualization.Resources {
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
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.IfcMapping.Visualization.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Редактирование профиля маппинга IFC.
        /// </summary>
        public static string EditIfcMappingProfile {
            get {
                string value = ResourceManager.GetString("EditIfcMappingProfile", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string EditIfcMappingProfile is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед сохранением нужно исправить все ошибки в профиле.
        /// </summary>
        public static string FixErrorsBeforeSaving {
            get {
                string value = ResourceManager.GetString("FixErrorsBeforeSaving", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string FixErrorsBeforeSaving is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нельзя сохранить профиль, содержащий ошибки.
        /// </summary>
        public static string ErrorsInProfile {
            get {
                string value = ResourceManager.GetString("ErrorsInProfile", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string ErrorsInProfile is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение изменений в профиле маппинга.
        /// </summary>
        public static string SaveProfileChanges {
            get {
                string value = ResourceManager.GetString("SaveProfileChanges", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string SaveProfileChanges is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string Name {
            get {
                string value = ResourceManager.GetString("Name", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string Name is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название профиля маппинга.
        /// </summary>
        public static string IfcMappingProfileName {
            get {
                string value = ResourceManager.GetString("IfcMappingProfileName", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcMappingProfileName is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название, которое будет использоваться при создании новых профилей экспорта/импорта на основе данного профиля маппинга.
        /// </summary>
        public static string IfcMappingProfileNameDescription {
            get {
                string value = ResourceManager.GetString("IfcMappingProfileNameDescription", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcMappingProfileNameDescription is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить правило фильтрации семейств.
        /// </summary>
        public static string AddFamilyFilter {
            get {
                string value = ResourceManager.GetString("AddFamilyFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddFamilyFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить правило фильтрации объектов.
        /// </summary>
        public static string AddInstanceFilter {
            get {
                string value = ResourceManager.GetString("AddInstanceFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddInstanceFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило фильтрации семейств.
        /// </summary>
        public static string CopyFamilyFilter {
            get {
                string value = ResourceManager.GetString("CopyFamilyFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyFamilyFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило фильтрации объектов.
        /// </summary>
        public static string CopyInstanceFilter {
            get {
                string value = ResourceManager.GetString("CopyInstanceFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyInstanceFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило фильтрации параметров.
        /// </summary>
        public static string CopyPropertyFilter {
            get {
                string value = ResourceManager.GetString("CopyPropertyFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyPropertyFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опустить на одну позицию вниз.
        /// </summary>
        public static string MoveDown {
            get {
                string value = ResourceManager.GetString("MoveDown", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string MoveDown is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поднять на одну позицию вверх.
        /// </summary>
        public static string MoveUp {
            get {
                string value = ResourceManager.GetString("MoveUp", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string MoveUp is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило фильтрации семейств (Ctrl+V).
        /// </summary>
        public static string PasteFamilyFilter {
            get {
                string value = ResourceManager.GetString("PasteFamilyFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PasteFamilyFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило фильтрации объектов (Ctrl+V).
        /// </summary>
        public static string PasteInstanceFilter {
            get {
                string value = ResourceManager.GetString("PasteInstanceFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PasteInstanceFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило фильтрации параметров (Ctrl+V).
        /// </summary>
        public static string PastePropertyFilter {
            get {
                string value = ResourceManager.GetString("PastePropertyFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PastePropertyFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило трансляции класса.
        /// </summary>
        public static string CopyClassTranslationRule {
            get {
                string value = ResourceManager.GetString("CopyClassTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyClassTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило трансляции класса (Ctrl+V).
        /// </summary>
        public static string PasteClassTranslationRule {
            get {
                string value = ResourceManager.GetString("PasteClassTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PasteClassTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило трансляции объекта.
        /// </summary>
        public static string CopyInstanceTranslationRule {
            get {
                string value = ResourceManager.GetString("CopyInstanceTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyInstanceTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило трансляции объекта (Ctrl+V).
        /// </summary>
        public static string PasteInstanceTranslationRule {
            get {
                string value = ResourceManager.GetString("PasteInstanceTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PasteInstanceTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило трансляции семейства.
        /// </summary>
        public static string CopyFamilyTranslationRule {
            get {
                string value = ResourceManager.GetString("CopyFamilyTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyFamilyTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило трансляции семейства (Ctrl+V).
        /// </summary>
        public static string PasteFamilyTranslationRule {
            get {
                string value = ResourceManager.GetString("PasteFamilyTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PasteFamilyTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скопировать правило трансляции параметра.
        /// </summary>
        public static string CopyPropertyTranslationRule {
            get {
                string value = ResourceManager.GetString("CopyPropertyTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string CopyPropertyTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить правило трансляции параметра (Ctrl+V).
        /// </summary>
        public static string PastePropertyTranslationRule {
            get {
                string value = ResourceManager.GetString("PastePropertyTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PastePropertyTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить правило фильтрации семейства.
        /// </summary>
        public static string RemoveFamilyFilter {
            get {
                string value = ResourceManager.GetString("RemoveFamilyFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string RemoveFamilyFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить правило фильтрации объекта.
        /// </summary>
        public static string RemoveInstanceFilter {
            get {
                string value = ResourceManager.GetString("RemoveInstanceFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string RemoveInstanceFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить.
        /// </summary>
        public static string Undo {
            get {
                string value = ResourceManager.GetString("Undo", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string Undo is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повторить.
        /// </summary>
        public static string Redo {
            get {
                string value = ResourceManager.GetString("Redo", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string Redo is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить правило трансляции класса.
        /// </summary>
        public static string AddClassTranslationRule {
            get {
                string value = ResourceManager.GetString("AddClassTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddClassTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить правило трансляции семейства.
        /// </summary>
        public static string AddFamilyTranslationRule {
            get {
                string value = ResourceManager.GetString("AddFamilyTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddFamilyTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить правило трансляции класса.
        /// </summary>
        public static string RemoveClassTranslationRule {
            get {
                string value = ResourceManager.GetString("RemoveClassTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string RemoveClassTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить правило трансляции семейства.
        /// </summary>
        public static string RemoveFamilyTranslationRule {
            get {
                string value = ResourceManager.GetString("RemoveFamilyTranslationRule", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string RemoveFamilyTranslationRule is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа элементов.
        /// </summary>
        public static string GroupOfElements {
            get {
                string value = ResourceManager.GetString("GroupOfElements", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string GroupOfElements is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт/Экспорт.
        /// </summary>
        public static string ImportExportData {
            get {
                string value = ResourceManager.GetString("ImportExportData", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string ImportExportData is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фильтрация.
        /// </summary>
        public static string Filter {
            get {
                string value = ResourceManager.GetString("Filter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string Filter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название группы элементов.
        /// </summary>
        public static string GroupOfElementsName {
            get {
                string value = ResourceManager.GetString("GroupOfElementsName", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string GroupOfElementsName is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на IFC.
        /// </summary>
        public static string IFC {
            get {
                string value = ResourceManager.GetString("IFC", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IFC is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Класс объектов IFC.
        /// </summary>
        public static string IfcObjectClass {
            get {
                string value = ResourceManager.GetString("IfcObjectClass", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcObjectClass is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойства свойств IFC.
        /// </summary>
        public static string PropertiesOfIfcProperty {
            get {
                string value = ResourceManager.GetString("PropertiesOfIfcProperty", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PropertiesOfIfcProperty is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Свойство IFC.
        /// </summary>
        public static string IfcPropertyName {
            get {
                string value = ResourceManager.GetString("IfcPropertyName", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcPropertyName is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип свойства.
        /// </summary>
        public static string PropertyType {
            get {
                string value = ResourceManager.GetString("PropertyType", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PropertyType is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Категория.
        /// </summary>
        public static string IfcPropertyCategory {
            get {
                string value = ResourceManager.GetString("IfcPropertyCategory", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcPropertyCategory is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экспорт в IFC.
        /// </summary>
        public static string IfcExport {
            get {
                string value = ResourceManager.GetString("IfcExport", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExport is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска экспорта в IFC.
        /// </summary>
        public static string IfcExportMask {
            get {
                string value = ResourceManager.GetString("IfcExportMask", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMask is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт из IFC.
        /// </summary>
        public static string IfcImport {
            get {
                string value = ResourceManager.GetString("IfcImport", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcImport is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска импорта из IFC.
        /// </summary>
        public static string IfcImportMask {
            get {
                string value = ResourceManager.GetString("IfcImportMask", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcImportMask is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство {familyName} содержит фильтр условий отбора по несуществующему в этом семействе параметру..
        /// </summary>
        public static string FamilyFilterHasFilterByUnknownProperty(object familyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            
            var tempString = ResourceManager.GetString("FamilyFilterHasFilterByUnknownProperty", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string FamilyFilterHasFilterByUnknownProperty is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "familyName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), familyName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Фильтр {instanceFilterName} передается вместе в семейством (из-за не существующего семейства). Экспорт объектов для данного фильтра пропустится..
        /// </summary>
        public static string FamilyFilterSkippedDueToFamilyIsUnknown(object instanceFilterName) {
            Guard.ThrowIf.Argument.IsNull(instanceFilterName, "instanceFilterName");
            
            var tempString = ResourceManager.GetString("FamilyFilterSkippedDueToFamilyIsUnknown", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string FamilyFilterSkippedDueToFamilyIsUnknown is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "instanceFilterName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), instanceFilterName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство {familyName} содержит фильтр условий отбора по не существующему в этом семействе параметру {propertyName}: этот фильтр будет пропущен..
        /// </summary>
        public static string FilterByUnknownPropertyIsSkipped(object familyName, object propertyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            Guard.ThrowIf.Argument.IsNull(propertyName, "propertyName");
            
            var tempString = ResourceManager.GetString("FilterByUnknownPropertyIsSkipped", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string FilterByUnknownPropertyIsSkipped is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "familyName",
                    0
                },
                {
                    "propertyName",
                    1
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), familyName, propertyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В профиле содержится условия фильтрации объектов с не существующими в этих семействах параметрами: эти фильтры будет пропущен..
        /// </summary>
        public static string FiltersByUnknownOptionsAreSkipped {
            get {
                string value = ResourceManager.GetString("FiltersByUnknownOptionsAreSkipped", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string FiltersByUnknownOptionsAreSkipped is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Семейство {familyName} содержит фильтр условий отбора по скрытому в этом семействе параметру..
        /// </summary>
        public static string FamilyFilterHasFilterByHiddenProperty(object familyName) {
            Guard.ThrowIf.Argument.IsNull(familyName, "familyName");
            
            var tempString = ResourceManager.GetString("FamilyFilterHasFilterByHiddenProperty", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string FamilyFilterHasFilterByHiddenProperty is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "familyName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), familyName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр трансляции уже существует, создайте уникальный или переименуйте похожий;.
        /// </summary>
        public static string FamilyTranslationRuleIsNotUniqueError {
            get {
                string value = ResourceManager.GetString("FamilyTranslationRuleIsNotUniqueError", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string FamilyTranslationRuleIsNotUniqueError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Класс для экспорта уже существует, создайте уникальный или переименуйте похожий;.
        /// </summary>
        public static string ClassTranslationRuleIsNotUniqueError {
            get {
                string value = ResourceManager.GetString("ClassTranslationRuleIsNotUniqueError", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string ClassTranslationRuleIsNotUniqueError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип объекта IFC не может быть пустым;.
        /// </summary>
        public static string IfcObjectClassIsEmptyError {
            get {
                string value = ResourceManager.GetString("IfcObjectClassIsEmptyError", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcObjectClassIsEmptyError is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип объекта IFC должен иметь префикс &quot;Express&quot;;.
        /// </summary>
        public static string IfcObjectClassIsInvalidError {
            get {
                string value = ResourceManager.GetString("IfcObjectClassIsInvalidError", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcObjectClassIsInvalidError is null");
                }
                return ((string)(value));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В параметре {propertyName} отсутствуют правила для трансляции типа свойства.
        /// </summary>
        public static string IfcPropertyTranslationRuleIsInconsistent(object propertyName) {
            Guard.ThrowIf.Argument.IsNull(propertyName, "propertyName");
            
            var tempString = ResourceManager.GetString("IfcPropertyTranslationRuleIsInconsistent", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string IfcPropertyTranslationRuleIsInconsistent is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "propertyName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), propertyName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр с типом IFC {ifcPropertyName} уже существует в этом правиле трансляции.
        /// </summary>
        public static string IfcPropertyTranslationRuleIsNotUniqueError(object ifcPropertyName) {
            Guard.ThrowIf.Argument.IsNull(ifcPropertyName, "ifcPropertyName");
            
            var tempString = ResourceManager.GetString("IfcPropertyTranslationRuleIsNotUniqueError", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string IfcPropertyTranslationRuleIsNotUniqueError is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "ifcPropertyName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), ifcPropertyName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип параметра может быть &quot;Строка&quot;, &quot;Целое число&quot; или &quot;Дробное число&quot;.
        /// </summary>
        public static string PropertyTypeIsInvalidError {
            get {
                string value = ResourceManager.GetString("PropertyTypeIsInvalidError", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string PropertyTypeIsInvalidError is null");
                }
                return ((string)(value));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип данных &quot;{eldezaTypeName}&quot; не может быть выгружен в свойства {ifcTypeName}.
        /// </summary>
        public static string PropertyTypeToExportToIfc(object eldezaTypeName, object ifcTypeName) {
            Guard.ThrowIf.Argument.IsNull(eldezaTypeName, "eldezaTypeName");
            Guard.ThrowIf.Argument.IsNull(ifcTypeName, "ifcTypeName");
            
            var tempString = ResourceManager.GetString("PropertyTypeToExportToIfc", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string PropertyTypeToExportToIfc is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "eldezaTypeName",
                    0
                },
                {
                    "ifcTypeName",
                    1
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), eldezaTypeName, ifcTypeName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найдено соответствие типов свойств программы и IFC.
        /// </summary>
        public static string IfcTypeCorrespondenceNotFound {
            get {
                string value = ResourceManager.GetString("IfcTypeCorrespondenceNotFound", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcTypeCorrespondenceNotFound is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить условие фильтрации связанных объектов.
        /// </summary>
        public static string AddLinkedObjectFilter {
            get {
                string value = ResourceManager.GetString("AddLinkedObjectFilter", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddLinkedObjectFilter is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В маске импорта содержится ошибка: параметр не может зависеть от ещё неимпортированного параметра..
        /// </summary>
        public static string IfcImportMaskContainsInvalidDependency {
            get {
                string value = ResourceManager.GetString("IfcImportMaskContainsInvalidDependency", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcImportMaskContainsInvalidDependency is null");
                }
                return ((string)(value));
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска для типа &quot;{targetTypeName}&quot; не соответствует текущей версии.
        ///Отредактируйте эту маску вручную..
        /// </summary>
        public static string IfcImportMaskIsNotCompiled(object targetTypeName) {
            Guard.ThrowIf.Argument.IsNull(targetTypeName, "targetTypeName");
            
            var tempString = ResourceManager.GetString("IfcImportMaskIsNotCompiled", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string IfcImportMaskIsNotCompiled is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "targetTypeName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), targetTypeName);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска для этого объекта содержит зависимости невозможные для интерактивного редактирования.
        ///Отредактируйте эту маску вручную..
        /// </summary>
        public static string IfcImportMaskUnsupportedDependencies {
            get {
                string value = ResourceManager.GetString("IfcImportMaskUnsupportedDependencies", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcImportMaskUnsupportedDependencies is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование маски импорта из IFC.
        /// </summary>
        public static string IfcImportMaskEditorTitle {
            get {
                string value = ResourceManager.GetString("IfcImportMaskEditorTitle", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcImportMaskEditorTitle is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зависимости.
        /// </summary>
        public static string IfcImportMaskDependencies {
            get {
                string value = ResourceManager.GetString("IfcImportMaskDependencies", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcImportMaskDependencies is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить зависимость.
        /// </summary>
        public static string AddIfcImportMaskDependency {
            get {
                string value = ResourceManager.GetString("AddIfcImportMaskDependency", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddIfcImportMaskDependency is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить зависимость.
        /// </summary>
        public static string RemoveIfcImportMaskDependency {
            get {
                string value = ResourceManager.GetString("RemoveIfcImportMaskDependency", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string RemoveIfcImportMaskDependency is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Правая кнопка мыши - открыть меню действий.
        /// </summary>
        public static string IfcMaskDefaultValueWatermark {
            get {
                string value = ResourceManager.GetString("IfcMaskDefaultValueWatermark", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcMaskDefaultValueWatermark is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В маске экспорта содержится ошибка: параметр не может зависеть от ещё не экспортированного параметра..
        /// </summary>
        public static string IfcExportMaskContainsInvalidDependency {
            get {
                string value = ResourceManager.GetString("IfcExportMaskContainsInvalidDependency", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMaskContainsInvalidDependency is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска для типа &quot;{targetTypeName}&quot; не соответствует текущей версии.
        ///Отредактируйте эту маску вручную..
        /// </summary>
        public static string IfcExportMaskIsNotCompiled(object targetTypeName) {
            Guard.ThrowIf.Argument.IsNull(targetTypeName, "targetTypeName");
            
            var tempString = ResourceManager.GetString("IfcExportMaskIsNotCompiled", resourceCulture);
            if (tempString is null) {
                throw new global::System.NullReferenceException("Resource string IfcExportMaskIsNotCompiled is null");
            }
            
            var argNameToDigitMap = new global::System.Collections.Generic.Dictionary<string, int> {
                {
                    "targetTypeName",
                    0
                },
            };
            
            return global::System.String.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(tempString, argNameToDigitMap), targetTypeName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска для этого объекта содержит зависимости невозможные для интерактивного редактирования.
        ///Отредактируйте эту маску вручную..
        /// </summary>
        public static string IfcExportMaskUnsupportedDependencies {
            get {
                string value = ResourceManager.GetString("IfcExportMaskUnsupportedDependencies", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMaskUnsupportedDependencies is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование маски экспорта в IFC.
        /// </summary>
        public static string IfcExportMaskEditorTitle {
            get {
                string value = ResourceManager.GetString("IfcExportMaskEditorTitle", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMaskEditorTitle is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зависимости.
        /// </summary>
        public static string IfcExportMaskDependencies {
            get {
                string value = ResourceManager.GetString("IfcExportMaskDependencies", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMaskDependencies is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить зависимость.
        /// </summary>
        public static string AddIfcExportMaskDependency {
            get {
                string value = ResourceManager.GetString("AddIfcExportMaskDependency", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string AddIfcExportMaskDependency is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить зависимость.
        /// </summary>
        public static string RemoveIfcExportMaskDependency {
            get {
                string value = ResourceManager.GetString("RemoveIfcExportMaskDependency", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string RemoveIfcExportMaskDependency is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска для опции.
        /// </summary>
        public static string IfcExportMaskOptionName {
            get {
                string value = ResourceManager.GetString("IfcExportMaskOptionName", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMaskOptionName is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маска для параметра.
        /// </summary>
        public static string IfcExportMaskPropertyName {
            get {
                string value = ResourceManager.GetString("IfcExportMaskPropertyName", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string IfcExportMaskPropertyName is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип данных параметра в IFC неподдерживается.
        /// </summary>
        public static string InvalidIfcPropertyType {
            get {
                string value = ResourceManager.GetString("InvalidIfcPropertyType", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string InvalidIfcPropertyType is null");
                }
                return ((string)(value));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось открыть редактор профиля маппинга IFC: {errors}.
        /// </summary>
        public static string FailedToLoadIfcMappingProfileEditor(object errors) {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(errors, nameof(errors));
            string value = ResourceManager.GetString("FailedToLoadIfcMappingProfileEditor", resourceCulture);
            if (value is null) {
                throw new global::System.NullReferenceException("Resource string FailedToLoadIfcMappingProfileEditor is null");
            }
            global::System.Collections.Generic.Dictionary<string, int> argumentIndexes = new global::System.Collections.Generic.Dictionary<string, int> {{ "errors", 0 }};
            return string.Format(global::Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, argumentIndexes), errors);
        }
    }
}
