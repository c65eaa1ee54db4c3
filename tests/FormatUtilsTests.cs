/*
 * Checks how FormatUtils formats and parses amounts; each InlineData row is one case.
 */
using ElsaRia.class_models.utilities;
using Xunit;

namespace ElsaRia.Tests
{
    public class FormatUtilsTests
    {
        /// <summary>
        /// The -1 case shows that the sign stays in front and that values under a thousand get no
        /// separator.
        /// </summary>
        [Theory]
        [InlineData(1500, "1.500")]
        [InlineData(-1, "-1")]
        public void FormatCurrencyPutsDotsBetweenThousands(int value, string expected)
        {
            Assert.Equal(expected, FormatUtils.formatCurrency(value));
        }

        // qtyPrintTextBox_TextChanged writes this back into the box and is raised again on it,
        // so formatted text must give itself back.
        [Theory]
        [InlineData("1500", "1.500")]
        [InlineData("1.500", "1.500")]
        [InlineData("5+", "5")]
        public void FormatCurrencyOfTextComesToRest(string text, string expected)
        {
            Assert.Equal(expected, FormatUtils.formatCurrency(text));
            // Feeding the expected text back in proves that formatting is stable on its own
            // output.
            Assert.Equal(expected, FormatUtils.formatCurrency(expected));
        }

        /// <summary>
        /// "5+" drops the plus sign and keeps its digit, while "+" alone has no digits and so
        /// parses to 0.
        /// </summary>
        [Theory]
        [InlineData("1.500", 1500)]
        [InlineData("-1", -1)]
        [InlineData("5+", 5)]
        [InlineData("+", 0)]
        public void ParseCurrencyReadsFormattedText(string text, long expected)
        {
            Assert.Equal(expected, FormatUtils.parseCurrency(text));
        }
    }
}
