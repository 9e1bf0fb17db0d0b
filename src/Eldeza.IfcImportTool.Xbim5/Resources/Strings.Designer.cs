#pragma warning disable 1591

namespace Eldeza.IfcImportTool.Xbim5.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан пакетом StronglyTypedResourceBuilder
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.IfcImportTool.Xbim5.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на IFC Files (*.ifc)|*.ifc|All Files (*.*)|*.*.
        /// </summary>
        public static string OpenFileDialogFilter {
            get {
                string t = ResourceManager.GetString("OpenFileDialogFilter", resourceCulture);
                if (t == null) throw new global::System.NullReferenceException("Resource string OpenFileDialogFilter is null");
                return t;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {red}, {green}, {blue}, {opacity}.
        /// </summary>
        public static string ColorStringRepresentation(object red, object green, object blue, object opacity) {
            Guard.ThrowIf.Argument.IsNull(red);
            Guard.ThrowIf.Argument.IsNull(green);
            Guard.ThrowIf.Argument.IsNull(blue);
            Guard.ThrowIf.Argument.IsNull(opacity);
            string t = ResourceManager.GetString("ColorStringRepresentation", resourceCulture);
            if (t == null) throw new global::System.NullReferenceException("Resource string ColorStringRepresentation is null");
            global::System.Collections.Generic.Dictionary<string, int> __namedArguments = new global::System.Collections.Generic.Dictionary<string, int>()
            {
                { "red", 0 },
                { "green", 1 },
                { "blue", 2 },
                { "opacity", 3 },
            };
            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(t, __namedArguments), red, green, blue, opacity);
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на m/s.
        /// </summary>
        public static string MeterPerSecond {
            get {
                string t = ResourceManager.GetString("MeterPerSecond", resourceCulture);
                if (t == null) throw new global::System.NullReferenceException("Resource string MeterPerSecond is null");
                return t;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на m³/s.
        /// </summary>
        public static string CubicMeterPerSecond {
            get {
                string t = ResourceManager.GetString("CubicMeterPerSecond", resourceCulture);
                if (t == null) throw new global::System.NullReferenceException("Resource string CubicMeterPerSecond is null");
                return t;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Pa.
        /// </summary>
        public static string Pascal {
            get {
                string t = ResourceManager.GetString("Pascal", resourceCulture);
                if (t == null) throw new global::System.NullReferenceException("Resource string Pascal is null");
                return t;
            }
        }
    }
}
