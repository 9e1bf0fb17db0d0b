namespace Eldeza.DocumentTemplateSettings.Representation.Resources;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Strings {
	private static System.Resources.ResourceManager resourceMan;

	private static System.Globalization.CultureInfo resourceCulture;
	
	internal Strings() {
	}

	/// <summary>
	/// Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static System.Resources.ResourceManager ResourceManager {
		get {
			if (object.ReferenceEquals(resourceMan, null)) {
				System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Eldeza.DocumentTemplateSettings.Representation.Resources.Strings", typeof(Strings).Assembly);
				resourceMan = temp;
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Перезаписывает свойство CurrentUICulture текущего потока для всех
	/// запросов ресурсов, используя этот строго типизированный
	/// класс ресурса.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public static System.Globalization.CultureInfo Culture {
		get {
			return resourceCulture;
		}
		set {
			resourceCulture = value;
		}
	}

	/// <summary>
	/// Ищет локализованную строку, похожую на Обзор....
	/// </summary>
	public static string Browse {
		get {
			string value = ResourceManager.GetString("Browse", resourceCulture);
			if (object.ReferenceEquals(value, null))
			{
				throw new NullReferenceException("Resource string Browse is null");
			}

			return value;
		}
	}

	/// <summary>
	/// Ищет локализованную строку, похожую на Файлы шаблонов ({extension}).
	/// </summary>
	public static string TemplateFiles(object extension)
	{
		Guard.ThrowIf.Argument.IsNull(extension);

		string value = ResourceManager.GetString("TemplateFiles", resourceCulture);
		if (object.ReferenceEquals(value, null))
		{
			throw new NullReferenceException("Resource string TemplateFiles is null");
		}

		Dictionary<string, int> namedArgumentPositions = new Dictionary<string, int> { { "extension", 0 } };

		return string.Format(Prisarix.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(value, namedArgumentPositions), extension);
	}

	/// <summary>
	/// Ищет локализованную строку, похожую на Шаблон 2D документации.
	/// </summary>
	public static string View2DTemplate {
		get {
			string value = ResourceManager.GetString("View2DTemplate", resourceCulture);
			if (object.ReferenceEquals(value, null))
			{
				throw new NullReferenceException("Resource string View2DTemplate is null");
			}

			return value;
		}
	}

	/// <summary>
	/// Ищет локализованную строку, похожую на Шаблон 3D документации.
	/// </summary>
	public static string View3DTemplate {
		get {
			string value = ResourceManager.GetString("View3DTemplate", resourceCulture);
			if (object.ReferenceEquals(value, null))
			{
				throw new NullReferenceException("Resource string View3DTemplate is null");
			}

			return value;
		}
	}
}
