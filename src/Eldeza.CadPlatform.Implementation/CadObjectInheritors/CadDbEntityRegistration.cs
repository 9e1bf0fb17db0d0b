/*
 * Pairs a CAD object descriptor with its menu handler types; both are required at construction and
 * cannot be changed afterwards.
 */
using System;
using System.Collections.Generic;
using Prisarix.CadInterop;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
	internal sealed class CadDbEntityRegistration
	{
		internal CadDbEntityRegistration(
			CadObjectDescriptor descriptor,
			IReadOnlyList<Type> menuHandlers)
		{
			Guard.ThrowIf.Argument.IsNull(descriptor);
			Guard.ThrowIf.Argument.IsNull(menuHandlers);

			Descriptor = descriptor;
			MenuHandlers = menuHandlers;
		}

		internal CadObjectDescriptor Descriptor { get; }

		internal IReadOnlyList<Type> MenuHandlers { get; }
	}
}
