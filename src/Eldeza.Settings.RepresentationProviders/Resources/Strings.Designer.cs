namespace Eldeza.Settings.RepresentationProviders.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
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
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Settings.RepresentationProviders.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Специфичные слоям настройки графических символов.
        /// </summary>
        public static string GraphicSymbolSpecificLayerSettingsBranchName {
            get {
                string value = ResourceManager.GetString("GraphicSymbolSpecificLayerSettingsBranchName", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string GraphicSymbolSpecificLayerSettingsBranchName is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Настройки видов и отображения слоев.
        /// </summary>
        public static string LayersSettingsTreeBranchName {
            get {
                string value = ResourceManager.GetString("LayersSettingsTreeBranchName", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string LayersSettingsTreeBranchName is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны проекта.
        /// </summary>
        public static string ProjectTemplatesTitle {
            get {
                string value = ResourceManager.GetString("ProjectTemplatesTitle", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string ProjectTemplatesTitle is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны.
        /// </summary>
        public static string TemplatesSettingsBranchName {
            get {
                string value = ResourceManager.GetString("TemplatesSettingsBranchName", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string TemplatesSettingsBranchName is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблоны видов.
        /// </summary>
        public static string ViewsTemplatesTitle {
            get {
                string value = ResourceManager.GetString("ViewsTemplatesTitle", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string ViewsTemplatesTitle is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Двухмерная модель.
        /// </summary>
        public static string ViewTitle2D {
            get {
                string value = ResourceManager.GetString("ViewTitle2D", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string ViewTitle2D is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трехмерная модель.
        /// </summary>
        public static string ViewTitle3D {
            get {
                string value = ResourceManager.GetString("ViewTitle3D", resourceCulture);
                if (value == null) {
                    throw new global::System.NullReferenceException("Resource string ViewTitle3D is null");
                }
                return value;
            }
        }
    }
}
