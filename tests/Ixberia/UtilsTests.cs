using System;
using System.IO;
using System.IO.Compression;
using System.Xml;
using global::Ixberia.net.obteren.utils;
using global::Ixberia.net.obteren.utils.xml;
using Xunit;

namespace Tests.Ixberia
{
    // The utilities the other parts call.
    public class UtilsTests
    {
        [Fact]
        public void ScrubPasswordHidesPasswordAndPwd()
        {
            Assert.Equal("Server=x;password=*****;Uid=u;pwd=*****;Database=d", StringUtils.ScrubPassword("Server=x;Password=secret;Uid=u;Pwd=p2;Database=d"));
            Assert.Equal("Server=x;password=*****", StringUtils.ScrubPassword("Server=x;PASSWORD=secret"));
            Assert.Null(StringUtils.ScrubPassword(null));
        }

        [Fact]
        public void ExcelWildcardsToSqlAndRegex()
        {
            Assert.Equal("%a%b_%", StringUtils.ConvertExcelWildToSqlSelect("a*b?", true));
            Assert.Equal("%a%", StringUtils.ConvertExcelWildToSqlSelect("*a*", true));
            Assert.Equal("50\\%\\_off~", StringUtils.ConvertExcelWildToSqlSelect("50%_off~~", false));
            Assert.Equal("a\\.b.*", StringUtils.ConvertExcelWildToRegExp("a.b*", true));
            Assert.Equal("^.*x\\?$", StringUtils.ConvertExcelWildToRegExp("*x~?", false));
        }

        [Fact]
        public void URLEncodeKeepsValuesWithAnEqualsSign()
        {
            Assert.Equal("http://h/p?sig=ab%3D%3D&x=1", StringUtils.URLEncode("http://h/p?sig=ab==&x=1"));
            Assert.Equal("http://h/p?a=2", StringUtils.URLEncode("http://h/p?a=1&a=2"));
        }

        [Fact]
        public void XmlZipResolverReadsAnEntryOfAZip()
        {
            string zip = Path.Combine(Path.GetTempPath(), "ixberia-" + Guid.NewGuid() + ".zip");
            try
            {
                using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("dir/a.xml").Open()))
                    writer.Write("<a>text</a>");
                var settings = new XmlReaderSettings { XmlResolver = new XmlZipResolver() };
                var doc = new XmlDocument();
                using (var reader = XmlReader.Create("zip:file:" + zip + "!/dir/a.xml", settings))
                    doc.Load(reader);
                Assert.Equal("text", doc.DocumentElement.InnerText);

                Assert.Throws<FileNotFoundException>(() => XmlReader.Create("zip:file:" + zip + "!/dir/b.xml", settings));
                Assert.Throws<UriFormatException>(() => XmlReader.Create("zip:file:" + zip, settings));
            }
            finally
            {
                File.Delete(zip);
            }
        }
    }
}
