#nullable enable
namespace Eldeza.Notification.Gui.Resources;

/// <summary>
///   A strongly-typed resource class, for looking up localized strings.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Strings {
	private static global::System.Resources.ResourceManager? resourceMan;

	private static global::System.Globalization.CultureInfo? resourceCulture;

	internal Strings() {
	}

	/// <summary>
	///   Returns the cached ResourceManager instance used by this class.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static global::System.Resources.ResourceManager ResourceManager {
		get {
			if (object.ReferenceEquals(resourceMan, null)) {
				global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Eldeza.Notification.Gui.Resources.Strings", typeof(Strings).Assembly);
				resourceMan = temp;
			}
			return resourceMan;
		}
	}

	/// <summary>
	///   Looks up a localized string similar to Errors.
	/// </summary>
	public static string NotificationLevelError {
		get {
			string? message = ResourceManager.GetString("NotificationLevelError", resourceCulture);
			if (message == null) {
				throw new global::System.NullReferenceException("Resource string NotificationLevelError is null");
			}
			return message;
		}
	}
	/// <summary>
	///   Looks up a localized string similar to Information.
	/// </summary>
	public static string NotificationLevelInfo {
		get {
			string? message = ResourceManager.GetString("NotificationLevelInfo", resourceCulture);
			if (message == null) {
				throw new global::System.NullReferenceException("Resource string NotificationLevelInfo is null");
			}
			return message;
		}
	}
	/// <summary>
	///   Looks up a localized string similar to Warnings.
	/// </summary>
	public static string NotificationLevelWarning {
		get {
			string? message = ResourceManager.GetString("NotificationLevelWarning", resourceCulture);
			if (message == null) {
				throw new global::System.NullReferenceException("Resource string NotificationLevelWarning is null");
			}
			return message;
		}
	}
}
