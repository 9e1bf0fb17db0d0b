/*
 * Immutable value pairing a running command's uppercased name with the database id of its
 * document.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.DocumentReactors
{
	public readonly record struct ExecutingCommand
	{
		public ExecutingCommand(string name, CadDatabaseId documentDatabaseId)
		{
			Guard.ThrowIf.Argument.IsNull(documentDatabaseId, nameof(documentDatabaseId));
			Guard.ThrowIf.Argument.IsNull(name, nameof(name));
			// Uppercasing makes record equality ignore case, so "line" and "LINE" in one database
			// compare equal; ToUpper uses the current culture.
			Name = name.ToUpper();
			DocumentDatabaseId = documentDatabaseId;
		}

		public string                 Name               { get; }
		public CadDatabaseId DocumentDatabaseId { get; }
	}
}
