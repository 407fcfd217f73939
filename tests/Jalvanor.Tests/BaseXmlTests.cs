/*
 * Checks that a configuration object survives a round trip through Base when it is written inside
 * the nested configuration/ShellConfiguration elements of a larger document. The object is then
 * read back from that node both as a typed object and through the overload that takes a runtime
 * Type. A second test feeds content that cannot be converted and expects a false result, a
 * non-null error and the caller's reference left unchanged.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Jalvanor.Demos_Utils.Framework.Shell;
using Jalvanor.Demos_Utils.Framework.ToolBox;
using Xunit;

namespace Jalvanor.Tests
{
    /// <summary>
    /// The settings and user configuration files are written and read through these Base members.
    /// </summary>
    public class BaseXmlTests
    {
        /// <summary>
        /// Data is written between two elements that are already open, so the serializer has to
        /// emit a fragment inside an existing document rather than a standalone one.
        /// </summary>
        private static string WriteInElement(object Data)
        {
            Exception error = null;
            StringBuilder sb = new StringBuilder();
            using (XmlTextWriter writer = new XmlTextWriter(new StringWriter(sb)))
            {
                writer.WriteStartElement("configuration");
                writer.WriteStartElement("ShellConfiguration");
                Assert.True(Base.TryWriteObjectToXmlTxtWriter(writer, Data, ref error));
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            // This check comes after the using block, so disposing the writer has already flushed
            // everything into sb before the string is returned.
            Assert.Null(error);
            return sb.ToString();
        }

        [Fact]
        public void ObjectWrittenIntoAnElementIsReadBackFromThatNode()
        {
            ApplConfiguration written = new ApplConfiguration();
            written.LastIP = "127.0.0.1";
            written.LastTcpIpPort = 40000;
            written.ShowRawLogData = true;
            written.NumberOfLogLines = 7;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(WriteInElement(written));
            XmlNode node = doc.SelectSingleNode("/configuration/ShellConfiguration");
            // An XML declaration here would mean the object was written as a whole document, and
            // the node's inner XML could no longer be parsed as a single element.
            Assert.DoesNotContain("<?xml", node.InnerXml);

            Exception error = null;
            ApplConfiguration read;
            Assert.True(Base.TryParseXmlNodeToObject<ApplConfiguration>(node, out read, ref error));
            Assert.Equal("127.0.0.1", read.LastIP);
            Assert.Equal(40000, read.LastTcpIpPort);
            Assert.True(read.ShowRawLogData);
            Assert.Equal(7, read.NumberOfLogLines);

            object untyped;
            // The same inner XML is read through the string overload with a runtime Type, which
            // returns an object that has to be cast.
            Assert.True(Base.TryParseXmlStringToObject(node.InnerXml, out untyped, typeof(ApplConfiguration), ref error));
            Assert.Equal(40000, ((ApplConfiguration)untyped).LastTcpIpPort);
        }

        [Fact]
        public void FailedReadReportsTheErrorAndKeepsTheCallersObject()
        {
            ApplConfiguration kept = new ApplConfiguration();
            ApplConfiguration target = kept;
            Exception error = null;

            // The text x cannot become the numeric LastTcpIpPort, so the parse must fail.
            Assert.False(Base.TryParseXmlStringToObject<ApplConfiguration>("<Shell><LastTcpIpPort>x</LastTcpIpPort></Shell>", out target, ref error));

            Assert.NotNull(error);
            // After the failed read, target still refers to the original instance, so the caller's
            // object is not replaced.
            Assert.Same(kept, target);
        }
    }
}
