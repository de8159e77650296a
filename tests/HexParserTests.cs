/*
 * Checks the static HexParser helpers on fixed inputs: normalising hex text into separated bytes,
 * parsing it to bytes, formatting bytes back, and reading single bytes and nibbles.
 */
using System;
using System.Text;
using Xunit;

namespace cybero.Controls.Tests
{
    public class HexParserTests
    {
        [Fact]
        public void NormalizeSplitsGroupsIntoPaddedBytes()
        {
            // "123" becomes "12 30" and "afd" becomes "AF D0": a trailing odd digit gets a zero on
            // its right here, and the true flag makes the digits upper case.
            Assert.Equal("00 FF FF 12 30 AF D0", HexParser.Normalize("00FF  FF123 afd", ' ', true));
        }

        [Fact]
        public void ToArrayPadsASingleDigitOnTheLeftAndStripsHexPrefixes()
        {
            // A lone digit is padded on the left instead, so "f" reads as 0x0F, not 0xF0.
            Assert.Equal(new Byte[] { 0x0F }, HexParser.ToArray("f", ' '));
            Assert.Equal(new Byte[] { 0xAB, 0x01 }, HexParser.ToArray("0XAB-0x01", '-'));
            Assert.Empty(HexParser.ToArray(null, ' '));
        }

        [Fact]
        public void ToArrayGivesTheBytesOfTextThatIsNotHex()
        {
            // Text that does not pass as hex comes back as its bytes in Encoding.Default.
            Assert.Equal(Encoding.Default.GetBytes("hello"), HexParser.ToArray("hello", ' '));
        }

        [Fact]
        public void ToStringJoinsWithTheSeparatorInTheChosenCase()
        {
            Byte[] data = { 0x0A, 0xFF };
            Assert.Equal("0A-FF", HexParser.ToString(data, '-', true));
            Assert.Equal("0a ff", HexParser.ToString(data, ' '));
            Assert.Equal("", HexParser.ToString(null, ' '));
        }

        [Fact]
        public void IsHexStringAcceptsDigitsAndTheSeparatorOnly()
        {
            Assert.True(HexParser.IsHexString("0a ff", ' '));
            Assert.False(HexParser.IsHexString("0a-ff", ' '));
            Assert.False(HexParser.IsHexString("", ' '));
        }

        [Fact]
        public void ToByteOfAStringReadsTheDigitsInOrder()
        {
            Assert.Equal(0xAB, HexParser.ToByte("AB"));
            Assert.Equal(0x0A, HexParser.ToByte("A"));
            Assert.Equal(0xCD, HexParser.ToByte("cd"));
            Assert.Throws<ArgumentException>(() => HexParser.ToByte(""));
        }

        [Fact]
        public void ToByteOfTwoCharactersTakesTheLowNibbleFirstAndRefusesOtherCharacters()
        {
            // The first argument is the low nibble: ('F', 'A') gives 0xAF.
            Assert.Equal(0xAF, HexParser.ToByte('F', 'A'));
            Assert.Throws<ArgumentException>(() => HexParser.ToByte('g', '0'));
        }

        [Fact]
        public void NibbleHelpersMaskToFourBits()
        {
            // 0x1AB keeps only its low eight bits here: high nibble A, low nibble B.
            Assert.Equal(0xA, HexParser.HighNibble(0x1AB));
            Assert.Equal(0xB, HexParser.LowNibble(0x1AB));
            Assert.Equal('C', HexParser.ToChar(0x10C, true));
        }
    }
}
