namespace Eldeza.ReportGenerator.Resources {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.ReportGenerator.Resources.Strings", typeof(Strings).Assembly);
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
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Error {
            get {
                string str = ResourceManager.GetString("Error", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string Error is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось сформировать документ..
        /// </summary>
        public static string FailedToGenerateDocument {
            get {
                string str = ResourceManager.GetString("FailedToGenerateDocument", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string FailedToGenerateDocument is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Успешно.
        /// </summary>
        public static string Ok {
            get {
                string str = ResourceManager.GetString("Ok", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string Ok is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результат формирования отчета.
        /// </summary>
        public static string ReportGeneratingResult {
            get {
                string str = ResourceManager.GetString("ReportGeneratingResult", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string ReportGeneratingResult is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Файл шаблона не найден. По пути указана ошибка..
        /// </summary>
        public static string TemplateFileNotFound {
            get {
                string str = ResourceManager.GetString("TemplateFileNotFound", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string TemplateFileNotFound is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Невозможно открыть внешнюю программу. Возможно не установлено приложение, используемое по умолчанию для .pdf..
        /// </summary>
        public static string UnableToOpenExternalProgram {
            get {
                string str = ResourceManager.GetString("UnableToOpenExternalProgram", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string UnableToOpenExternalProgram is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В документе не найдено ни одной таблицы..
        /// </summary>
        public static string TemplateDoesNotContainAnyTables {
            get {
                string str = ResourceManager.GetString("TemplateDoesNotContainAnyTables", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string TemplateDoesNotContainAnyTables is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Первая таблица документа не содержит достаточное количество показателей, необходимое для заполнения..
        /// </summary>
        public static string FirstTableOfTemplateDoesNotContainEnoughRows {
            get {
                string str = ResourceManager.GetString("FirstTableOfTemplateDoesNotContainEnoughRows", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string FirstTableOfTemplateDoesNotContainEnoughRows is null");
                return str;
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Успешно.
        /// </summary>
        public static string Success {
            get {
                string str = ResourceManager.GetString("Success", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string Success is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчет успешно создан. Открыть документ?.
        /// </summary>
        public static string ReportCreatedDoYouWantToOpen {
            get {
                string str = ResourceManager.GetString("ReportCreatedDoYouWantToOpen", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string ReportCreatedDoYouWantToOpen is null");
                return str;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Путь к шаблону не задан..
        /// </summary>
        public static string TemplateFileNotSet {
            get {
                string str = ResourceManager.GetString("TemplateFileNotSet", resourceCulture);
                if ((str == null))
                    throw new global::System.NullReferenceException("Resource string TemplateFileNotSet is null");
                return str;
            }
        }
    }
}
