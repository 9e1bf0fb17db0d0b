/*
 * Checks that the attribute naming a device's main interface keeps its interface and its flag set,
 * and refuses a type that is not an interface. Also checks that a localization dictionary key
 * yields the same default text through its extension method and through the localization manager.
 */
using System;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Xunit;

namespace Prisarix.Tests
{
    /// <summary>
    /// OPS library (Prisarix.OPS): its attributes and its localization dictionary.
    /// </summary>
    public sealed class OpsAttributesTests
    {
        [Fact]
        public void MainImplementedInterfaceAcceptsOnlyInterfaces()
        {
            var attribute = new MainImplementedInterfaceAttribute(typeof(IDisposable), DeviceCreateType.Complex | DeviceCreateType.Type);

            Assert.Equal(typeof(IDisposable), attribute.Interface);
            // Complex combined with Type compares equal to the value 10.
            Assert.Equal((DeviceCreateType)10, attribute.DeviceCreateType);
            // Assert.Throws passes only for exactly Exception, not for a subclass of it.
            Assert.Throws<Exception>(() => new MainImplementedInterfaceAttribute(typeof(string), DeviceCreateType.Do));
        }

        [Fact]
        public void DictionaryKeyGivesItsDefaultText()
        {
            Assert.Equal("Тепловой", ObjectLibOpsLocalizationDictionary.Thermal.GetLocalizedString());
            Assert.Equal("Тепловой", LocalizationManager.Localize(ObjectLibOpsLocalizationDictionary.Thermal));
        }
    }
}
