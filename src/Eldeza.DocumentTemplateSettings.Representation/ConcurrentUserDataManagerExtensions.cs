using Eldeza.Infrastructure.Model.UserData;

namespace Eldeza.DocumentTemplateSettings.Representation;

public static class ConcurrentUserDataManagerExtensions
{
	/// <summary>
	/// These key strings are the stored names in user data; renaming them makes previously saved
	/// paths unreadable.
	/// </summary>
	internal const string Document3DTemplateKey = "Document3DTemplatePath";
	internal const string Document2DTemplateKey = "Document2DTemplatePath";

	/// <summary>
	/// Получение пути 3D шаблона документации
	/// </summary>
	/// <exception cref="ArgumentNullException"></exception>
	public static string GetDocument3DTemplatePath(this IConcurrentUserDataManager userDataManager)
	{
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		// A key that was never saved reads as empty, so callers never receive null.
		return userDataManager.Get<string>(Document3DTemplateKey) ?? string.Empty;
	}

	/// <summary>
	/// Получение пути 2D шаблона документации
	/// </summary>
	/// <exception cref="ArgumentNullException"></exception>
	public static string GetDocument2DTemplatePath(this IConcurrentUserDataManager userDataManager)
	{
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		return userDataManager.Get<string>(Document2DTemplateKey) ?? string.Empty;
	}

	/// <summary>
	/// Установка пути 3D шаблона документации
	/// </summary>
	/// <exception cref="ArgumentNullException"></exception>
	public static void SetDocument3DTemplatePath(this IConcurrentUserDataManager userDataManager, string templatePath)
	{
		// Null is rejected, but an empty path is stored as given and later reads back as empty.
		Guard.ThrowIf.Argument.IsNull(templatePath);
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		userDataManager.Set(Document3DTemplateKey, templatePath);
	}

	/// <summary>
	/// Установка пути 2D шаблона документации
	/// </summary>
	/// <exception cref="ArgumentNullException"></exception>
	public static void SetDocument2DTemplatePath(this IConcurrentUserDataManager userDataManager, string templatePath)
	{
		Guard.ThrowIf.Argument.IsNull(templatePath);
		Guard.ThrowIf.Argument.IsNull(userDataManager);

		userDataManager.Set(Document2DTemplateKey, templatePath);
	}
}
