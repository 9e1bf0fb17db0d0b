namespace Eldeza.Api.CollaborationRepository.Resources {
    using System;
    using Prisarix.Common.Guard;
    
    
    /// <summary>
    ///   Класс ресурса со строковыми параметрами и пр. для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Messages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Messages() {
        }
        
        /// <summary>
        ///   Возврат кэшированного экземпляра ResourceManager, использованного этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Api.CollaborationRepository.Resources.Messages", typeof(Messages).Assembly);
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
        ///   Ищет локализованную строку, похожую на Публикация изменений в репозитории коллец (проект: &apos;{0}&apos;, ветка &apos;{1}&apos;)....
        /// </summary>
        public static string PushingChanges {
            get {
                string resource = ResourceManager.GetString("PushingChanges", resourceCulture) ?? throw new NullReferenceException("Resource string PushingChanges is null");
				return resource;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Публикация изменений в репозитории завершена успешно..
        /// </summary>
        public static string PushCompletedSuccessfully {
            get {
                string resource = ResourceManager.GetString("PushCompletedSuccessfully", resourceCulture) ?? throw new NullReferenceException("Resource string PushCompletedSuccessfully is null");
				return resource;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнение получения изменений из репозитория коллец (проект: &apos;{0}&apos;, ветка &apos;{1}&apos;)....
        /// </summary>
        public static string ExecutingPull {
            get {
                string resource = ResourceManager.GetString("ExecutingPull", resourceCulture) ?? throw new NullReferenceException("Resource string ExecutingPull is null");
				return resource;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка на первом круге повторного подключения к серверу. Повторное подключение... ({0}).
        /// </summary>
        public static string FirstAttemptFailedRetrying(object errorMessage) {
            Guard.ThrowIf.Argument.IsNull(errorMessage);
			string resource = ResourceManager.GetString("FirstAttemptFailedRetrying", resourceCulture) ?? throw new NullReferenceException("Resource string FirstAttemptFailedRetrying is null");
			return string.Format(resource, errorMessage);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие клиентской части репозитория коллец &apos;{0}&apos;....
        /// </summary>
        public static string OpeningExistingRepository(object path) {
            Guard.ThrowIf.Argument.IsNull(path);
			string resource = ResourceManager.GetString("OpeningExistingRepository", resourceCulture) ?? throw new NullReferenceException("Resource string OpeningExistingRepository is null");
			return string.Format(resource, path);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание клиентской части репозитория коллец &apos;{0}&apos;....
        /// </summary>
        public static string CreatingNewRepository(object path) {
            Guard.ThrowIf.Argument.IsNull(path);
			string resource = ResourceManager.GetString("CreatingNewRepository", resourceCulture) ?? throw new NullReferenceException("Resource string CreatingNewRepository is null");
			return string.Format(resource, path);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Создание объекта коммита на текущей ветке &apos;{0}&apos;....
        /// </summary>
        public static string CreatingCommitOnCurrentBranch(object branchName) {
            Guard.ThrowIf.Argument.IsNull(branchName);
			string resource = ResourceManager.GetString("CreatingCommitOnCurrentBranch", resourceCulture) ?? throw new NullReferenceException("Resource string CreatingCommitOnCurrentBranch is null");
			return string.Format(resource, branchName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка конфигурации сервера: &apos;{0}&apos;, &apos;{1}&apos;....
        /// </summary>
        public static string SettingServerConfiguration(object serverUrl, object projectName) {
            Guard.ThrowIf.Argument.IsNull(serverUrl);
            Guard.ThrowIf.Argument.IsNull(projectName);
			string resource = ResourceManager.GetString("SettingServerConfiguration", resourceCulture) ?? throw new NullReferenceException("Resource string SettingServerConfiguration is null");
			return string.Format(resource, serverUrl, projectName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Извлечение коммита &apos;{0}&apos; на ветку &apos;{1}&apos;....
        /// </summary>
        public static string CheckingOutCommitOnBranch(object commitId, object branchName) {
            Guard.ThrowIf.Argument.IsNull(commitId);
            Guard.ThrowIf.Argument.IsNull(branchName);
			string resource = ResourceManager.GetString("CheckingOutCommitOnBranch", resourceCulture) ?? throw new NullReferenceException("Resource string CheckingOutCommitOnBranch is null");
			return string.Format(resource, commitId, branchName);
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление &apos;{0}&apos; из коллца &apos;{1}&apos;....
        /// </summary>
        public static string RemovingInstanceFromProduct(object instanceName, object productName) {
            Guard.ThrowIf.Argument.IsNull(instanceName);
            Guard.ThrowIf.Argument.IsNull(productName);
			string resource = ResourceManager.GetString("RemovingInstanceFromProduct", resourceCulture) ?? throw new NullReferenceException("Resource string RemovingInstanceFromProduct is null");
			return string.Format(resource, instanceName, productName);
        }
    }
}
