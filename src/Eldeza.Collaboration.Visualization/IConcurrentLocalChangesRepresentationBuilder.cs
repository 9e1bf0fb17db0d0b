/*
 * Contract mapping uncommitted local transactions to a list of transaction representations for
 * display.
 */
using System.Collections.Generic;
using Eldeza.Collaboration.VCS;

namespace Eldeza.Collaboration.Visualization
{
	internal interface IConcurrentLocalChangesRepresentationBuilder
	{
		IReadOnlyList<TransactionRepresentation> BuildRepresentations( IReadOnlyList<Transaction> localUncommittedChanges );
	}
}
