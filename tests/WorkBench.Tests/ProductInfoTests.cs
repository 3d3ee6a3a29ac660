/*
 * Checks product-code handling on one ProductInfo built for SoftwareType.WORKBENCH. A stampable
 * code made from a device, power supply and port parses back into the same three fields. Malformed
 * codes make ParseProductInfo return false and reset a filled stamp to its NULL/NONE values.
 * Displayable codes are built from a stamp plus a module count.
 */
using Define.ProductInfo;
using Xunit;

namespace WorkBench.Tests
{
    public class ProductInfoTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so this object is never
        /// shared between tests.
        /// </summary>
        readonly ProductInfo info = new ProductInfo(SoftwareType.WORKBENCH);

        [Fact]
        public void StampedZenCodeParsesBack()
        {
            string code = info.GetFullStampableProductCode_Zens(DeviceType.ZEN_16, PowerSupplyType.LV, PortType.XPORT_MBTCP);
            StampProductInfo stamp = new StampProductInfo();

            // The stamp is passed by ref and filled in place; the returned bool alone reports
            // whether parsing succeeded.
            Assert.True(info.ParseProductInfo(code, ref stamp));
            Assert.Equal(DeviceType.ZEN_16, stamp.deviceType);
            Assert.Equal(PowerSupplyType.LV, stamp.powerSupply);
            Assert.Equal(PortType.XPORT_MBTCP, stamp.port1Type);
        }

        /// <summary>
        /// Compared with the valid form "1:ZEN-IOT:LV:WIFI_GECKO", each case is empty, lacks the
        /// port field, has an unlisted power-supply token, or has a different leading number.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("1:ZEN-16:HV")]
        [InlineData("1:ZEN-16:XV:RS485")]
        [InlineData("9:ZEN-16:HV:RS485")]
        public void MalformedCodeIsRefusedAndLeavesTheStampUnset(string code)
        {
            // The stamp starts fully set, so the asserts prove that the failed parse cleared it.
            StampProductInfo stamp = new StampProductInfo(DeviceType.ZEN_16, PowerSupplyType.HV, PortType.RS485);

            Assert.False(info.ParseProductInfo(code, ref stamp));
            Assert.Equal(DeviceType.NULL, stamp.deviceType);
            Assert.Equal(PowerSupplyType.NULL, stamp.powerSupply);
            Assert.Equal(PortType.NONE, stamp.port1Type);
        }

        [Fact]
        public void DisplayableCodesOfZenMiniAndZen16()
        {
            // The second argument is the module count, and it appears in each expected code; with
            // the extra true argument, the ZEN_16 code ends in -RTC-SD.
            Assert.Equal("ZEN-IOT-3-WIFI", info.GetFullDisplayableProductCode_Zens(
                new StampProductInfo(DeviceType.ZEN_IOT, PowerSupplyType.NULL, PortType.WIFI_GECKO), 3));
            Assert.Equal("ZEN-RTU-MINI3", info.GetFullDisplayableProductCode_Zens(
                new StampProductInfo(DeviceType.ZEN_RTU_MINI, PowerSupplyType.NULL, PortType.RS485), 3));
            Assert.Equal("ZEN-16-HV-ETH-RTC-SD", info.GetFullDisplayableProductCode_Zens(
                new StampProductInfo(DeviceType.ZEN_16, PowerSupplyType.HV, PortType.XPORT_MBTCP), 16, true));
        }
    }
}
