/*
 * Empty marker event that the controller raises to itself to trigger a full recomputation of
 * unique-id violations.
 */
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ModelIdViolations;

internal sealed class InvalidateUniqueViolationsEventArgs : EventArgs
{
}
