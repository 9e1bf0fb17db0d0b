/*
 * Groups visibility providers used as filter types for link properties. Each nested class takes an
 * IDbOpsLink, throws through the guard when it is null, keeps it, and answers Visible from the
 * link's current LinkType, AddressType, ThroughAddressing or channel direction. Visible is
 * computed on every read, so it follows later edits to the link without the provider being
 * rebuilt.
 */
using Guard;
namespace Prisarix.OPS.Db.DbTables.DbOpsLinks.PropertyVisible;

public class PropertyVisible
{
    public sealed class IoChannelHasDirection : IFilterPropertyProvider
    {
        /// <summary>
        /// Read on every Visible call; the provider never copies the link's values.
        /// </summary>
        private readonly IDbOpsLink _link;

        public IoChannelHasDirection(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        /// <summary>
        /// Delegates to IsDirectionalChannel on the link.
        /// </summary>
        public bool Visible => _link.IsDirectionalChannel();
    }

    /// <summary>
    /// Unlike IoChannelHasDirection, this provider checks only the link type, so an IO_CHANNEL
    /// without a direction still shows its channel properties.
    /// </summary>
    public sealed class IoChannelIsShown : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public IoChannelIsShown(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        /// <summary>
        /// Свойства канала показываются только для типа IO-CHANNEL.
        /// </summary>
        public bool Visible => _link.LinkType == OpsLinkTypeEnum.IO_CHANNEL;
    }

    public sealed class LinkTypeIsBus : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBus(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            // Only BUS; other types such as PORT and POWER have their own providers below.
            get { return _link.LinkType == OpsLinkTypeEnum.BUS; }
        }
    }

    public sealed class LinkTypeIsBusAndAddressTypeLine : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBusAndAddressTypeLine(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            get
            {
                // The property pattern is true only when LinkType is BUS and AddressType is LINE,
                // whatever ThroughAddressing holds.
                return _link is { LinkType: OpsLinkTypeEnum.BUS, AddressType: OpsAddressTypeEnum.LINE };
            }
        }
    }

    public sealed class LinkTypeIsBusAndAddressTypeLineAndNotThroughAddressing : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBusAndAddressTypeLineAndNotThroughAddressing(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            get
            {
                // Covers the BUS and LINE case where OpsLinkRules.LastAddress returns
                // int.MaxValue, because without through addressing the line has no upper address.
                return _link.LinkType == OpsLinkTypeEnum.BUS
                    && _link is { AddressType: OpsAddressTypeEnum.LINE, ThroughAddressing: false };
            }
        }
    }

    public sealed class LinkTypeIsBusAndAddressTypeLineOrAddress : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBusAndAddressTypeLineOrAddress(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            get
            {
                // The or-pattern applies only to AddressType. The test is therefore BUS together
                // with LINE or ADDRESS, the same pair that OpsLinkRules.CountsAddresses accepts.
                return _link.LinkType == OpsLinkTypeEnum.BUS
                    && _link.AddressType is OpsAddressTypeEnum.LINE or OpsAddressTypeEnum.ADDRESS;
            }
        }
    }

    public sealed class LinkTypeIsBusOrDirectionalChannel : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBusOrDirectionalChannel(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            // True for every BUS link, and for any other link whose channel has a direction.
            get { return _link.LinkType == OpsLinkTypeEnum.BUS || _link.IsDirectionalChannel(); }
        }
    }

    public sealed class LinkTypeIsBusOrInterface : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBusOrInterface(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            get
            {
                OpsLinkTypeEnum linkType = _link.LinkType;
                return linkType is OpsLinkTypeEnum.BUS or OpsLinkTypeEnum.INTERFACE;
            }
        }
    }

    public sealed class LinkTypeIsPort : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsPort(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            get { return _link.LinkType == OpsLinkTypeEnum.PORT; }
        }
    }

    public sealed class LinkTypeIsPower : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsPower(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            get { return _link.LinkType == OpsLinkTypeEnum.POWER; }
        }
    }

    public sealed class LinkTypeIsBusOrPower : IFilterPropertyProvider
    {
        private readonly IDbOpsLink _link;

        public LinkTypeIsBusOrPower(IDbOpsLink link)
        {
            ThrowIf.Argument.IsNull(link);
            _link = link;
        }

        public bool Visible
        {
            // True exactly where either LinkTypeIsBus or LinkTypeIsPower would be true.
            get { return _link.LinkType is OpsLinkTypeEnum.BUS or OpsLinkTypeEnum.POWER; }
        }
    }
}
