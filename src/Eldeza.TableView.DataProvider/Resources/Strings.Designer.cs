namespace Eldeza.TableView.DataProvider.Resources {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т
    /// </summary>
    // Этот класс был автоматически создан с помощью StronglyTypedResourceBuilder
    // посредством такого средства, как ResGen или программы Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResou" +
        "rceBuilder", "16.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.TableView.DataProvider.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу, с помощью этого класса ресурса со строгой типизацией.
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
        
        public static string WrongDataType {
            get {
                string value = ResourceManager.GetString("WrongDataType", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string WrongDataType is null");
                }
                return value;
            }
        }
        
        public static string FailedToCalculateValue {
            get {
                string value = ResourceManager.GetString("FailedToCalculateValue", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string FailedToCalculateValue is null");
                }
                return value;
            }
        }
        
        public static string DiscrepancyBetweenDataAndContentControl {
            get {
                string value = ResourceManager.GetString("DiscrepancyBetweenDataAndContentControl", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string DiscrepancyBetweenDataAndContentControl is null");
                }
                return value;
            }
        }
        
        public static string DuplicationInTableViewFoundMessage {
            get {
                string value = ResourceManager.GetString("DuplicationInTableViewFoundMessage", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string DuplicationInTableViewFoundMessage is null");
                }
                return value;
            }
        }
        
        public static string ParameterNotFound {
            get {
                string value = ResourceManager.GetString("ParameterNotFound", resourceCulture);
                if (value is null) {
                    throw new global::System.NullReferenceException("Resource string ParameterNotFound is null");
                }
                return value;
            }
        }
    }
}
