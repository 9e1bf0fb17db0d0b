/*
 * Extension that turns a document cookie into a LockedDocumentCookie. After a null check it only
 * calls that type's constructor, so any locking and releasing is done by LockedDocumentCookie.
 */
using Eldeza.CadPlatform.Annotations.CodeConventions;
using Eldeza.CadPlatform.Cookies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadPlatform.Services
{
	public static class DocumentExtensions
	{
		[DocumentMethod(DocumentationProviderType.StateContent,
			"Метод блокирует документ от выполнения команд, сохранения и закрытия. " +
			"Если документ уже заблокирован у пользователя с пометкой " +
			"'Этот документ заблокирован другим процессом' — повторного выбрасывания этого сообщения не будет.")]
		public static LockedDocumentCookie LockIt(this CadDocumentCookie document)
		{
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			return new LockedDocumentCookie(document);
		}
	}
}
