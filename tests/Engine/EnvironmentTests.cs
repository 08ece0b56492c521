using global::net.obteren.util;
using global::net.obteren.xmlreport;
using Xunit;

namespace Tests.Engine
{
    // What the engine takes from its platform: its message texts, and charsets and locales by code.
    public class EnvironmentTests
    {
        // ObriTro.getResource: the message of the key (SystemWrapper.getResourceFromBundle) with its arguments (MessageFormat).
        [Theory]
        [InlineData("main.wrongLicense", null, "This license key is for a different product.")]
        [InlineData("main.badIP", "10.1.2.3", "This license key is not valid for this computer (address 10.1.2.3).")]
        public void MessagesByKey(string key, string arg, string expected)
        {
            Assert.Equal(expected, arg == null ? ObriTro.getResource(key) : ObriTro.getResource(key, arg));
        }

        [Fact]
        public void MessagesWithSeveralArgumentsAndUnknownKeys()
        {
            Assert.Equal("Decoding a.uue to a.bin", ObriTro.getResource("util.uuencode.decode", new object[] { "a.uue", "a.bin" }));
            Assert.Throws<java.lang.RuntimeException>(() => ObriTro.getResource("no.such.key"));
        }

        // The text and RTF outputs: a code page's charset, a character's byte in it (0 when it has none); a locale's LCID.
        [Theory]
        [InlineData(1252, "windows-1252", '\u00e9', 0xE9)]
        [InlineData(1252, "windows-1252", '\u20ac', 0x80)]
        [InlineData(1252, "windows-1252", '\u4e2d', 0)]
        [InlineData(932, "shift_jis", '\u4e2d', 0x9286)]
        [InlineData(0, "UTF-8", 'a', 0)]
        public void CharsetsOfCodePages(int codepage, string charset, char c, int code)
        {
            Assert.Equal(charset, CharsetTranslate.getCharsetName(codepage), ignoreCase: true);
            Assert.Equal(code, CharsetTranslate.charToInt(c, codepage));
        }

        // ObterenWrapper.box: a Java BigDecimal as a .NET decimal, whatever its scale and sign.
        [Fact]
        public void BigDecimalsAsDecimals()
        {
            Assert.Equal(-1.234567890123457m, global::net.obteren.env.ObterenWrapper.box(new java.math.BigDecimal("-1.23456789012345678901234567890")));
            Assert.Equal(1000m, global::net.obteren.env.ObterenWrapper.box(new java.math.BigDecimal("1E+3")));
        }

        [Theory]
        [InlineData("en-US", 1033, "en_US")]
        [InlineData("de_DE", 1031, "de_DE")]
        [InlineData("fr", 1036, "fr_FR")]
        public void LocalesByName(string name, int lcid, string locale)
        {
            Assert.Equal(lcid, CharsetTranslate.LocaleToCode(CharsetTranslate.getLocale(name)));
            Assert.Equal(locale, CharsetTranslate.getLocale(lcid).toString());
        }
    }
}
