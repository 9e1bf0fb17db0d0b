namespace Eldeza.CadConnectionPoints.Commands.Resources {
    using System;
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.CadConnectionPoints.Commands.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на "Convert connection points".
        /// </summary>
        public static string ConvertConnectionPoints {
            get {
                string value = ResourceManager.GetString("ConvertConnectionPoints", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string ConvertConnectionPoints is null");
                }
                return value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на "No components containing a connection point option were found.".
        /// </summary>
        public static string NoComponentsFoundContainingConnectionPointOption {
            get {
                string value = ResourceManager.GetString("NoComponentsFoundContainingConnectionPointOption", resourceCulture);
                if ((value == null)) {
                    throw new System.NullReferenceException("Resource string NoComponentsFoundContainingConnectionPointOption is null");
                }
                return value;
            }
        }
        
    }
}
