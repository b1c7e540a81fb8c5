using System.Xml;
using System.Xml.XPath;

namespace Torvodex.Alea.NetAPI
{
    /// <summary>
    /// Output of an XML request sent to the server.
    /// </summary>
    public interface IXmlRequestOutput : IObjectBase
    {
        int Error { get; }

        /// <summary>
        /// This makes ToString part of the interface. An override of object.ToString satisfies it.
        /// </summary>
        string ToString();

        XmlDocument ToXmlDocument();

        XPathDocument ToXPathDocument();

        XmlReader ToXmlReader(XmlReaderSettings settings);
    }

    /// <summary>
    /// Writer of an XML request to be sent to the server.
    /// </summary>
    public interface IXmlRequestWriter : IObjectBase
    {
        XmlWriter XmlWriter { get; }

        IXmlRequestOutput Send();
    }
}
