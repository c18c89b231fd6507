using System.Drawing;
using System.Linq;
using CyraNia.Win32.Utilities;
using Xunit;

namespace CyraNia.Tests.Foundation
{
    public class Win32UtilitiesTests
    {
        private enum Sample { First = 1, Second = 5 }

        [Fact]
        public void EnumToList_ListsEveryNameWithItsValue()
        {
            var list = Helper.EnumToList<Sample>();
            Assert.Equal(new[] { "First:1", "Second:5" }, list.Select(i => i.Name + ":" + i.Value));
        }

        [Fact]
        public void HexColor_RoundTripsThroughArgbString()
        {
            Color color = Helper.GetColorFromHex("80c20a5a");
            Assert.Equal(Color.FromArgb(0x80, 0xc2, 0x0a, 0x5a).ToArgb(), color.ToArgb());
            Assert.Equal("#80C20A5A", Helper.ConvertToHex(color));
        }

        [Fact]
        public void ResourceLookup_ReturnsNullForAResourceTheAssemblyDoesNotHold()
        {
            Assert.Null(Helper.GetResourceImage("Images", "Missing.png"));
            Assert.Null(Helper.GetResourceObject("Data", "Missing.bin"));
        }
    }
}
