/*
 * Tests reading, writing and deleting cell values and notes on the cube "Trade", whose first
 * dimension is City and which has three coordinates per cell. Each test gets its server from
 * TestDatabase.Open and relies on data seeded there, such as 10.0 at Oslo, Tea, Qty and a note on
 * Oslo, Tea, Remark. The tests cover plain calls, refused writes with their error codes, cell
 * objects that keep a read value, bulk transfers that hold writes until commit, XML import
 * requests, and saving or clearing a cube.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

using Torvodex.Alea.NetAPI;
using Xunit;

namespace Alea.NetAPI.Tests
{
	public class CellTests
	{
		/// <summary>
		/// Namespace URI for the Alea prefix, used both by the hand-written request text and by the
		/// CellBatch element built through the request writer.
		/// </summary>
		private const string AleaUri = "http://www.olapvendor.example";

		[Fact]
		public void CellValuesConsolidateAndNotes()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			trade.PutCellValue( 4.0, "Bergen", "Coffee", "Qty" );
			// The lowercase "bergen" still finds the value just written, so element names are
			// matched without regard to case here.
			Assert.Equal( 4.0, trade.GetCellValue( "bergen", "Coffee", "Qty" ) );
			Assert.Equal( 10.0 + 2 * 5 + 2 * 4, trade.GetCellValue( "North", "Goods", "Qty" ) );
			Assert.Equal( 10.0 + 7, trade.GetCellValue( "Capitals", "Goods", "Qty" ) );

			trade.PutCellValue( "salty", "Rome", "Coffee", "Remark" );
			Assert.Equal( "salty", trade.GetCellValue( new StringCollection { "Rome", "Coffee", "Remark" } ) );
			IDimension city = trade.Dimensions[ "City" ];
			// Dimensions are indexed from 0 (index 0 is City, see CellObjectsReadWriteAndClone),
			// so indexes 1 and 2 are the second and third coordinates.
			Assert.Equal( "fresh", trade.GetCellValue( new List<IElement> { city.Elements[ "Oslo" ], trade.Dimensions[ 1 ].Elements[ "Tea" ], trade.Dimensions[ 2 ].Elements[ "Remark" ] } ) );

			trade.DeleteCellValue( new StringCollection { "Bergen", "Coffee", "Qty" } );
			Assert.Null( trade.GetCellValue( "Bergen", "Coffee", "Qty" ) );
			// The cell is already empty after the delete above; the test only requires that
			// deleting it again does not throw.
			trade.DeleteCellValue( "Bergen", "Coffee", "Qty" );
			// The cast picks the ICollection<string> overload for a null value; the total asserted
			// next shows that writing null clears the Oslo, Tea, Qty value.
			trade.PutCellValue( null, ( ICollection<string> )new[] { "Oslo", "Tea", "Qty" } );
			Assert.Equal( 10.0, trade.GetCellValue( "North", "Goods", "Qty" ) );

			Assert.Equal( "from the harbour", trade.GetCellNote( "Oslo", "Tea", "Remark" ) );
			trade.PutCellNote( "checked", "North", "Goods", "Qty" );
			Assert.Equal( "checked", trade.GetCellNote( new StringCollection { "North", "Goods", "Qty" } ) );
			trade.DeleteCellNote( "North", "Goods", "Qty" );
			Assert.Null( trade.GetCellNote( "North", "Goods", "Qty" ) );
			// An empty note is read back as null, the same as after DeleteCellNote.
			trade.PutCellNote( "", "Oslo", "Tea", "Remark" );
			Assert.Null( trade.GetCellNote( "Oslo", "Tea", "Remark" ) );
		}

		[Fact]
		public void CellWritesThatTheServerRefuses()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			// North is a consolidated element (the cell object at North, Tea, Qty is read-only
			// below), so a write to it is refused.
			Assert.Throws<AleaException>( () => trade.PutCellValue( 1.0, "North", "Tea", "Qty" ) );
			// Only two coordinates for a three-dimensional cube; the test fixes the error code at
			// 2314.
			Assert.Equal( 2314, Assert.Throws<AleaException>( () => trade.PutCellValue( 1.0, "Oslo", "Tea" ) ).AleaErrorCode );
			// Paris is not an element of City; the test fixes the error code at 2307.
			Assert.Equal( 2307, Assert.Throws<AleaException>( () => trade.GetCellValue( "Paris", "Tea", "Qty" ) ).AleaErrorCode );
			Assert.Throws<AleaException>( () => trade.PutCellValue( "many", "Oslo", "Tea", "Qty" ) );
			// After the refused text write, the numeric value seeded at Oslo, Tea, Qty is still
			// 10.0.
			Assert.Equal( 10.0, trade.GetCellValue( "Oslo", "Tea", "Qty" ) );
		}

		[Fact]
		public void CellObjectsReadWriteAndClone()
		{
			IServer server = TestDatabase.Open();
			ICube trade = server.Cubes[ "Trade" ];
			ICell cell = trade.CreateCell( "Oslo", "Tea", "Qty" );
			Assert.Equal( 10.0, cell.Value );
			Assert.Equal( CellValueType.Number, cell.ValueType );
			Assert.False( cell.IsTextCell || cell.IsReadOnly );
			Assert.Equal( 10.0, cell.ToDouble() );
			Assert.Equal( "City", trade.Dimensions[ 0 ].Name );
			Assert.Equal( "Oslo", cell[ "City" ] );

			cell.Value = 12.0;
			Assert.Equal( 12.0, cell.Value );
			cell.Note = "counted";
			Assert.Equal( "counted", trade.GetCellNote( "Oslo", "Tea", "Qty" ) );

			ICube other = TestDatabase.Session( server.ServerDatabaseName ).Cubes[ "Trade" ];
			other.PutCellValue( 13.0, "Oslo", "Tea", "Qty" );
			// The cell object keeps the value it last read or wrote, so the 13.0 written through
			// another session stays hidden until ReadValue.
			Assert.Equal( 12.0, cell.Value );
			Assert.Equal( 13.0, cell.ReadValue() );
			other.PutCellValue( 14.0, "Oslo", "Tea", "Qty" );
			// Setting Invalid makes the next Value read go to the cube again, which picks up 14.0.
			cell.Invalid = true;
			Assert.Equal( 14.0, cell.Value );

			ICell text = trade.CreateCell( new StringCollection { "Rome", "Tea", "Remark" } );
			Assert.True( text.IsTextCell );
			// An empty text cell gives null or "" for strings and NaN or null for numbers,
			// depending on the conversion chosen.
			Assert.Null( text.ToStringNull() );
			Assert.Equal( "", text.ToString() );
			Assert.True( double.IsNaN( text.ToDouble() ) );
			Assert.Null( text.ToDoubleNullable() );
			Assert.Equal( CellValueType.Null, text.ValueType );

			ICell total = trade.CreateCell( "North", "Tea", "Qty" );
			Assert.True( total.IsReadOnly );
			Assert.Equal( 24.0, total.ToDoubleNullable() );

			// With ReadOnly set, the write and the delete below are dropped without an exception,
			// and the cube keeps 14.0.
			cell.ReadOnly = true;
			cell.Value = 99.0;
			cell.DeleteValue();
			Assert.Equal( 14.0, trade.GetCellValue( "Oslo", "Tea", "Qty" ) );

			ICell clone = ( ICell )cell.Clone();
			clone[ 1 ] = "Coffee";
			// The original was made read-only above; the clone is set writable before its write so
			// that 2.0 reaches Oslo, Coffee, Qty.
			clone.ReadOnly = false;
			clone.Value = 2.0;
			// Changing a coordinate of the clone leaves the original cell at Tea.
			Assert.Equal( "Tea", cell[ 1 ] );
			Assert.Equal( 2.0, trade.GetCellValue( "Oslo", "Coffee", "Qty" ) );
			Assert.Equal( new[] { "Oslo", "Coffee", "Qty" }, clone.Coordinates );
			Assert.Equal( 3, clone.CoordinatesCount );
		}

		[Fact]
		public void BulkTransferHoldsWritesUntilCommit()
		{
			IServer server = TestDatabase.Open();
			IStore store = server.Store;
			ICube trade = server.Cubes[ "Trade" ];
			store.BulkTransferBegin( BulkTransferType.PutCellValue );
			Assert.True( store.BulkTransferIsActive( BulkTransferType.PutCellValue ) );
			trade.PutCellValue( 1.5, "Bergen", "Coffee", "Qty" );
			trade.PutCellValue( "tab\there", "Rome", "Tea", "Remark" );
			trade.DeleteCellValue( "Oslo", "Tea", "Qty" );
			// While the transfer is active, the delete is held back and the stored 10.0 is still
			// read.
			Assert.Equal( 10.0, trade.GetCellValue( "Oslo", "Tea", "Qty" ) );

			string errorLog;
			ArrayList exceptions;
			Assert.True( store.BulkTransferCommit( BulkTransferType.PutCellValue, false, out errorLog, out exceptions ) );
			Assert.False( store.BulkTransferIsActive( BulkTransferType.PutCellValue ) );
			Assert.Equal( "", errorLog );
			Assert.Equal( 1.5, trade.GetCellValue( "Bergen", "Coffee", "Qty" ) );
			// A tab inside a text value survives the bulk transfer.
			Assert.Equal( "tab\there", trade.GetCellValue( "Rome", "Tea", "Remark" ) );
			Assert.Null( trade.GetCellValue( "Oslo", "Tea", "Qty" ) );

			store.BulkTransferBegin( BulkTransferType.PutCellValue );
			trade.PutCellValue( 9.0, "Oslo", "Coffee", "Qty" );
			// Abort drops the held write, so Oslo, Coffee, Qty stays empty.
			store.BulkTransferAbort( BulkTransferType.PutCellValue );
			Assert.Null( trade.GetCellValue( "Oslo", "Coffee", "Qty" ) );
		}

		[Fact]
		public void BulkTransferLogsTheFailingLines()
		{
			IServer server = TestDatabase.Open();
			IStore store = server.Store;
			ICube trade = server.Cubes[ "Trade" ];
			// The order matters: with true first, Rome, Tea, Qty is still empty when the first
			// pass checks it, and only the false pass then writes 3.0 there.
			foreach( bool stopOnFirstError in new[] { true, false } )
			{
				store.BulkTransferBegin( BulkTransferType.PutCellValue );
				// A second begin of the same transfer type while one is active throws.
				Assert.Throws<AleaException>( () => store.BulkTransferBegin( BulkTransferType.PutCellValue ) );
				trade.PutCellValue( 1.0, "Oslo", "Coffee", "Qty" );
				trade.PutCellValue( 2.0, "Paris", "Coffee", "Qty" );
				trade.PutCellValue( 3.0, "Rome", "Tea", "Qty" );

				string errorLog;
				ArrayList exceptions;
				Assert.False( store.BulkTransferCommit( BulkTransferType.PutCellValue, stopOnFirstError, out errorLog, out exceptions ) );
				// The error log starts with the failing write as a tab-separated line, with
				// coordinates and value first and the message after the last tab.
				Assert.StartsWith( "Paris\tCoffee\tQty\t2\t", errorLog );
				Assert.Empty( exceptions );
				// The write before the failing one is applied in both modes, while the write after
				// it is applied only when stopOnFirstError is false.
				Assert.Equal( 1.0, trade.GetCellValue( "Oslo", "Coffee", "Qty" ) );
				Assert.Equal( stopOnFirstError ? null : ( object )3.0, trade.GetCellValue( "Rome", "Tea", "Qty" ) );
			}
		}

		[Fact]
		public void XmlRequestsWriteCellsAndAnswer()
		{
			IServer server = TestDatabase.Open();
			ICube trade = server.Cubes[ "Trade" ];
			string request = "<?xml version='1.0'?><Alea:Request xmlns:Alea='" + AleaUri + "' Class='Cube' Method='ImportCells' RequestID='7'>"
				+ "<Alea:CellBatch Cube='Trade' BreakOnError='false'>Rome\tTea\tQty\t[+]2\n</Alea:CellBatch></Alea:Request>";

			IXmlRequestOutput output = server.XmlRequest( request );
			// Error is 0 and the Return element is empty when every line of the batch succeeds.
			Assert.Equal( 0, output.Error );
			Assert.Equal( 2.0, trade.GetCellValue( "Rome", "Tea", "Qty" ) );
			XmlDocument answer = output.ToXmlDocument();
			Assert.Equal( "7", answer.DocumentElement.GetAttribute( "RequestID" ) );
			Assert.Equal( "", answer.DocumentElement[ "Alea:Return" ].InnerText );

			XmlDocument document = new XmlDocument();
			document.LoadXml( request );
			server.XmlRequest( document );
			// Sending the same "[+]2" line a second time takes the value from 2.0 to 4.0, so that
			// marker adds to the stored value instead of replacing it.
			Assert.Equal( 4.0, trade.GetCellValue( "Rome", "Tea", "Qty" ) );

			IXmlRequestWriter writer = server.BuildXmlRequest( "Cube", "ImportCells" );
			writer.XmlWriter.WriteStartElement( "CellBatch", AleaUri );
			writer.XmlWriter.WriteAttributeString( "Cube", "Trade" );
			// The first line clears the value and sets the note, with ^t read as a tab; the second
			// line names an unknown element and fails.
			writer.XmlWriter.WriteString( "Rome\tTea\tQty\t%#DELETED#%\t\"note ^t\"\nRome\tTea\tWrong\t1\n" );
			output = writer.Send();
			Assert.Null( trade.GetCellValue( "Rome", "Tea", "Qty" ) );
			Assert.Equal( "note \t", trade.GetCellNote( "Rome", "Tea", "Qty" ) );
			// The failing line comes back in the answer text, starting with the line itself.
			Assert.StartsWith( "Rome\tTea\tWrong\t1\t", output.ToXPathDocument().CreateNavigator().Value );

			output = server.BuildXmlRequest( "Database", "BackupDatabase", "9" ).Send();
			// A server-side failure is reported through Error and the ErrorID attribute instead of
			// an exception; the request id "9" is echoed back.
			Assert.Equal( 1034, output.Error );
			Assert.Contains( "ErrorID=\"1034\"", output.ToString() );
			using( XmlReader reader = output.ToXmlReader( new XmlReaderSettings() ) )
			{
				reader.MoveToContent();
				Assert.Equal( "9", reader.GetAttribute( "RequestID" ) );
			}
			// A request that lacks the Alea namespace and attributes throws instead of answering
			// with an error.
			Assert.Throws<AleaException>( () => server.XmlRequest( "<Request/>" ) );
		}

		[Fact]
		public void CubeSaveAndClear()
		{
			IServer server = TestDatabase.Open();
			ICube trade = server.Cubes[ "Trade" ];
			trade.PutCellValue( 6.0, "Rome", "Tea", "Qty" );
			trade.PutCellNote( "saved", "Rome", "Tea", "Qty" );
			trade.Save();
			// The saved file is found by the test's own name through TestDatabase.FilePath.
			string file = File.ReadAllText( TestDatabase.FilePath( "CubeSaveAndClear" ) );
			Assert.Contains( "Elements=\"Rome|Tea|Qty\" Value=\"6\" Note=\"saved\"", file );

			trade.PutCellValue( 8.0, "Rome", "Tea", "Qty" );
			trade.PutCellValue( 8.0, "Rome", "Coffee", "Price" );
			// Clear drops the changes made after Save: the saved 6.0 and its note return, and the
			// unsaved Price cell is empty again.
			trade.Clear();
			Assert.Equal( 6.0, trade.GetCellValue( "Rome", "Tea", "Qty" ) );
			Assert.Null( trade.GetCellValue( "Rome", "Coffee", "Price" ) );
			Assert.Equal( "saved", trade.GetCellNote( "Rome", "Tea", "Qty" ) );
		}
	}
}
