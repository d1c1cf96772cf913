using CCTK.Views.PopupContent;
using Xunit;

namespace CCTK.Tests
{
    /// <summary>
    /// The keyboard backlight popup stores its choice in the row as "enabled,active,custom1,custom2"
    /// numbers; the export turns them back into colour names and RGB triples.
    /// </summary>
    public class KeyboardBacklightColorTests
    {
        [Fact]
        public void PopupChoice_EncodesAsTheNumbersTheExportDecodes()
        {
            // Enabled colours are a bit mask, named from the custom colours down to white.
            KeyboardBackLitColorVal enabled = new KeyboardBackLitColorVal(true, false, true, false, true, false, false, false);
            Assert.Equal(0x2A, enabled.innerRepresentation);
            Assert.Equal("CustomColor2,Blue,Red", new KeyboardBackLitColorVal(enabled.innerRepresentation, false).ToString());
            KeyboardBackLitColorVal none = new KeyboardBackLitColorVal(false, false, false, false, false, false, true, false);
            Assert.Equal("None", new KeyboardBackLitColorVal(none.innerRepresentation, false).ToString());

            // The active colour is one index; with several ticked, white wins over red.
            KeyboardBackLitColorVal active = new KeyboardBackLitColorVal(false, false, false, false, true, true, false, true);
            Assert.Equal(0, active.innerRepresentation);
            Assert.Equal("Blue", new KeyboardBackLitColorVal(3, true).ToString());

            // A custom colour is 0xRRGGBB.
            KeyboardBackLitCustomColor custom = new KeyboardBackLitCustomColor(255, 128, 0);
            Assert.Equal(0xFF8000, custom.innerRepresentation);
            Assert.Equal("255,128,0", new KeyboardBackLitCustomColor(custom.innerRepresentation).ToString());
        }
    }
}
