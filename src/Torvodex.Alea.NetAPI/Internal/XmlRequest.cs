/*
 * Builds a request document in memory, sends it to the server and wraps the reply bytes for
 * reading. The constructor writes the XML declaration and opens the root request element with its
 * class, optional method and request-id attributes. The caller then writes the body through
 * XmlWriter. Send closes the document, flushes it and hands the stream to the flat API with the
 * session's client slot and server handle. A null reply throws with the last error code; otherwise
 * XmlRequestOutput keeps the bytes.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.NetAPI.Flat;
	using Torvodex.Alea.ServerApi;

	using System;
	using System.Globalization;
	using System.IO;
	using System.Text;
	using System.Xml;
	using System.Xml.XPath;

	/// <summary>
	/// Writes an <c>Alea:Request</c>; the caller writes its body through <see cref="XmlWriter"/>.
	/// </summary>
	internal class XmlRequestWriter : ObjectBase, IXmlRequestWriter
	{
		#region Instance Variables

		private readonly Server _server;
		private readonly MemoryStream _stream = new MemoryStream();
		private readonly XmlWriter _writer;

		#endregion

		#region Constructors and Finalizers

		public XmlRequestWriter( Server server, string requestClass, string requestMethod, string requestId )
		{
			_server = server;

			XmlWriterSettings settings = new XmlWriterSettings();
			// A UTF-8 encoding without a byte order mark, so the request bytes begin directly with
			// the XML declaration.
			settings.Encoding = new UTF8Encoding( false );
			_writer = XmlWriter.Create( _stream, settings );
			_writer.WriteStartDocument();
			_writer.WriteStartElement( AX.ALEAPREFIX, AX.ALEAREQUESTLTAG, AX.ALEAURI );
			_writer.WriteAttributeString( AX.CLASSATTR, requestClass );
			// When the method is null or empty, the attribute is left out entirely rather than
			// written empty.
			if( !string.IsNullOrEmpty( requestMethod ) )
			{
				_writer.WriteAttributeString( AX.METHODATTR, requestMethod );
			}
			_writer.WriteAttributeString( AX.REQUESTIDATTR, requestId );
		}

		#endregion

		#region IXmlRequestWriter Members

		public XmlWriter XmlWriter
		{
			get { return _writer; }
		}

		public IXmlRequestOutput Send()
		{
			// Closes every element still open, the root included, so the caller's body need not
			// close them.
			_writer.WriteEndDocument();
			// Pushes the writer's buffered output into _stream; without it the request sent could
			// lack its closing tags.
			_writer.Flush();

			byte[] buffer = AleaApi.XmlRequest( _server.Store.ClientSlot, _server.ServerHandle, _stream );
			if( buffer == null )
			{
				throw new AleaException( "Error in sending Xml request", AleaApi.LastError() );
			}
			return new XmlRequestOutput( buffer );
		}

		#endregion
	}

	/// <summary>
	/// The server's answer to an XML request.
	/// </summary>
	internal class XmlRequestOutput : ObjectBase, IXmlRequestOutput
	{
		#region Instance Variables

		private readonly byte[] _buffer;

		#endregion

		#region Constructors and Finalizers

		public XmlRequestOutput( byte[] buffer )
		{
			_buffer = buffer;
		}

		#endregion

		#region IXmlRequestOutput Members

		/// <summary>
		/// Gets the <c>ErrorID</c> of the answer's <c>Alea:Error</c>, 0 when it holds none.
		/// </summary>
		public int Error
		{
			get
			{
				XmlNamespaceManager namespaces = new XmlNamespaceManager( new NameTable() );
				namespaces.AddNamespace( AX.ALEAPREFIX, AX.ALEAURI );
				// Parses the whole reply on every read and takes the first error element in
				// document order, at any depth.
				XPathNavigator error = ToXPathDocument().CreateNavigator().SelectSingleNode( "//" + AX.ERRORTAG, namespaces );
				if( error == null )
				{
					return 0;
				}
				// An error element without an ErrorID attribute gives an empty string here, and
				// int.Parse throws FormatException on it.
				return int.Parse( error.GetAttribute( AX.ERRORIDATTR, "" ), CultureInfo.InvariantCulture );
			}
		}

		public override string ToString()
		{
			// Each reader opens a fresh stream over the same buffer, so these methods can be
			// called repeatedly and in any order.
			using( StreamReader reader = new StreamReader( new MemoryStream( _buffer ), Encoding.UTF8 ) )
			{
				return reader.ReadToEnd();
			}
		}

		public XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.Load( new MemoryStream( _buffer ) );
			return document;
		}

		public XPathDocument ToXPathDocument()
		{
			return new XPathDocument( new MemoryStream( _buffer ) );
		}

		public XmlReader ToXmlReader( XmlReaderSettings settings )
		{
			return XmlReader.Create( new MemoryStream( _buffer ), settings );
		}

		#endregion
	}
}
