/*
 * Cache of family GUI descriptors that replaces ConcurrentDataCache's sameness test with
 * descriptor equality.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
	internal sealed class ConcurrentFamilyGuiDescriptorDataCache : ConcurrentDataCache<IFamilyGuiDescriptor>
	{
		public ConcurrentFamilyGuiDescriptorDataCache(IConcurrentEventPublisher eventPublisher)
			: base(eventPublisher)
		{
			Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
		}

		/// <summary>
		/// Two descriptors count as the same when the old one's Equals returns true for the new
		/// one; a null for either argument throws.
		/// </summary>
		protected override bool IsDataSame(IFamilyGuiDescriptor oldData, IFamilyGuiDescriptor newData)
		{
			Guard.ThrowIf.Argument.IsNull(newData, nameof(newData));
			Guard.ThrowIf.Argument.IsNull(oldData, nameof(oldData));

			return oldData.Equals(newData);
		}
	}
}
