/*
 * Collects cell writes for one cube as tab-separated text lines and sends them in a single XML
 * import request. The constructor fixes the cube's dimension count, each AddRequest call appends
 * one line that must name exactly that many elements, and Commit wraps all buffered lines in a
 * CellBatch element of a Cube/ImportCells request. Compare matches a batch to a server and cube
 * name, and TotalSize gives the buffered character count, which can be checked against
 * MaxTotalSize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using Torvodex.Alea.ErrorCodes;
using Torvodex.Alea.ServerApi;

namespace Torvodex.Alea.NetAPI
{
	internal class BTDataPutValueRequest
	{
		/// <summary>
		/// Flag values can be combined: Value|Note is 3 and writes both a value and a note;
		/// DoNotConvert changes only how strings are written.
		/// </summary>
		[Flags]
		internal enum AddRequestInputType
		{
			None = 0x0,
			Note = 0x01,
			Value = 0x02,
			DoNotConvert = 0x4
		}
			
		public const int MaxTotalSize = 1040000;

		private StringBuilder _request;

		private Server _server;
		private string _table;

		private int _dimCount;

		public BTDataPutValueRequest(Server server, string table)
		{
			_server = server;
			_table = table;

			// The cube is looked up by name once here; every later AddRequest checks its element
			// count against this number.
			_dimCount = ((IAleaCollection<ICube>)_server.Cubes)[_table].Dimensions.Count;
			
			_request = new StringBuilder();
		}

		public void Commit(bool stopOnFirstError, out string errorLog)
		{
			errorLog = null;

			IXmlRequestWriter writer = _server.BuildXmlRequest("Cube", "ImportCells");
			XmlWriter innerWriter = writer.XmlWriter;
			innerWriter.WriteStartElement("CellBatch", AX.ALEAURI);
			innerWriter.WriteAttributeString("Cube", _table);
			innerWriter.WriteAttributeString("Server", _server.Name);
			if(stopOnFirstError)
				innerWriter.WriteAttributeString("BreakOnError", "true");
			else
				innerWriter.WriteAttributeString("BreakOnError", "false");

			// WriteString escapes the tab-separated text as XML character data, so values with '<'
			// or '&' reach the server intact.
			innerWriter.WriteString(_request.ToString());
			innerWriter.WriteEndElement();

			IXmlRequestOutput output = writer.Send();
			XPathNavigator navigator = output.ToXPathDocument().CreateNavigator();

			XmlNamespaceManager pnsmgr = new XmlNamespaceManager(navigator.NameTable);
			pnsmgr.AddNamespace("Alea", AX.ALEAURI);
			
			// If the response has no Return node, errorLog stays null.
			XPathNavigator resultNavigator = navigator.SelectSingleNode("//Alea:Return", pnsmgr);
			if(null != resultNavigator)
				errorLog = resultNavigator.Value;

		}

		public bool Compare(Server server, string table)
		{
			// The server must be the same object by ==, and the cube name is compared ignoring
			// case, so "Sales" matches "SALES".
			return(this._server == server && 
				string.Compare(table, _table, true, CultureInfo.InvariantCulture) == 0);
		}

		public int TotalSize
		{
			get
			{
				return _request.Length;
			}
		}

		public void AddRequest(object value, ICollection<string> elements)
		{
			AddRequest(value, null, elements, 0, AddRequestInputType.Value);
		}

		public void AddRequest(object value, string note, ICollection<string> elements, long mode, AddRequestInputType inputType)
		{
			// At least one of Value or Note must be set, so DoNotConvert alone throws.
			if((inputType & (AddRequestInputType.Value | AddRequestInputType.Note)) == 0)
				throw new AleaException("Invalid argument");

			if (elements == null)
				throw new ArgumentNullException("elements");

			if (elements.Count != _dimCount)
				throw new AleaException("Wrong count of elements", (int)VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT);

			
			// Each element is followed by a tab, so for elements "A","B" the line starts "A\tB\t".
			foreach(string element in elements)
			{
				Utils.CheckElementName(element);

				_request.Append(element);
				_request.Append('\t');
			}

			
			if((inputType & AddRequestInputType.Value) != 0)
			{
				if(value == null)
				{
					// Clear the cell
					_request.Append("%#DELETED#%");
				}
				else
				{
					if(value is string)
					{
						// With DoNotConvert the escaped string is written without surrounding
						// quotes.
						if((inputType & AddRequestInputType.DoNotConvert) != 0)
						{
							Utils.TransformStringToEscapeSequencedString(_request, (string)value); 							
						}
						else
						{
							_request.Append('\"');
							Utils.TransformStringToEscapeSequencedString(_request, (string)value);
							_request.Append('\"');
						}
					}
					else
					{
						// Non-string values are converted with the current culture but written
						// with the invariant one, so 1.5 is always written as "1.5".
						double writeValue = Convert.ToDouble(value, CultureInfo.CurrentCulture);

						// Bit 2 of mode prefixes the number with "[+]"; mode 2 and value 5 give
						// "A\tB\t[+]5". Strings never get the prefix.
						if((mode & 2) != 0) // Add mode - "+"
						{
							_request.Append("[+]");
						}

						_request.Append(writeValue.ToString(CultureInfo.InvariantCulture));
					}
				}
			}

			if ((inputType & AddRequestInputType.Note) != 0)
			{
				// The note gets its own tab, so a note-only line reads "A\tB\t\t\"n\"" with an
				// empty value column.
				_request.Append('\t');
				if (note == null)
				{
					// Clear the note
					_request.Append("%#DELETED#%");
				}
				else
				{
					if ((inputType & AddRequestInputType.DoNotConvert) != 0)
					{
						Utils.TransformStringToEscapeSequencedString(_request, note);
					}
					else
					{
						_request.Append('\"');
						Utils.TransformStringToEscapeSequencedString(_request, note);
						_request.Append('\"');
					}
				}
			}

			_request.Append('\n');
		}
	}
}
