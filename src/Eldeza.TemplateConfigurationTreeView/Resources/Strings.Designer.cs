namespace Eldeza.TemplateConfigurationTreeView.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс посредством таких средств, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.TemplateConfigurationTreeView.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Есть элементы с ошибками..
        /// </summary>
        public static string ChildrenHaveErrors {
            get {
                string value = ResourceManager.GetString("ChildrenHaveErrors", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string ChildrenHaveErrors is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение данных..
        /// </summary>
        public static string SavingData {
            get {
                string value = ResourceManager.GetString("SavingData", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string SavingData is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка:.
        /// </summary>
        public static string Error {
            get {
                string value = ResourceManager.GetString("Error", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string Error is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Для сохранения исправьте ошибки!.
        /// </summary>
        public static string FixErrorsBeforeSaving {
            get {
                string value = ResourceManager.GetString("FixErrorsBeforeSaving", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string FixErrorsBeforeSaving is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить фильтр связанного объекта.
        /// </summary>
        public static string AddLinkedObjectFilter {
            get {
                string value = ResourceManager.GetString("AddLinkedObjectFilter", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string AddLinkedObjectFilter is null");
                }
                return value;
            }
        }
    }
}
