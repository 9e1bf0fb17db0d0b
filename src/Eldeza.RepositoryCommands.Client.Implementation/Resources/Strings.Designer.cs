#nullable enable
namespace Eldeza.RepositoryCommands.Client.Implementation.Resources {
    using System;
    using System.Collections.Generic;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager? resourceMan;

        private static global::System.Globalization.CultureInfo? resourceCulture;

        internal Strings() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.RepositoryCommands.Client.Implementation.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo? Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The command "{commandName}" was not executed..
        /// </summary>
        internal static string CommandNotExecuted(object commandName) {
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));

            return Format("CommandNotExecuted", new Dictionary<string, int> { { "commandName", 0 } }, commandName);
        }

        /// <summary>
        ///   Looks up a localized string similar to The command "{commandName}" was canceled: {reason}.
        /// </summary>
        internal static string CommandWasCanceledForTheReason(object commandName, object reason) {
            Guard.ThrowIf.Argument.IsNull(commandName, nameof(commandName));
            Guard.ThrowIf.Argument.IsNull(reason, nameof(reason));

            return Format("CommandWasCanceledForTheReason", new Dictionary<string, int> { { "commandName", 0 }, { "reason", 1 } }, commandName, reason);
        }

        private static string Format(string name, Dictionary<string, int> arguments, params object[] values) {
            string value = ResourceManager.GetString(name, resourceCulture)
                ?? throw new NullReferenceException($"Resource string {name} is null");

            return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, arguments), values);
        }
    }
}
