/*
 * Tests reading and writing cells of the Trade cube, which has the dimensions City, Item and Kind,
 * by four routes: delimited files, data areas, the areas' filter parameters, and a text
 * importer/exporter. Each test opens its own copy of the database through TestDatabase.Open, so
 * writes made in one test cannot reach another. Expected figures follow from the base values, such
 * as Qty 10 for Oslo Tea, 5 for Bergen Tea and 7 for Rome Coffee, and from Bergen's weight of 2
 * under North.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;

using Torvodex.Alea.NetAPI;
using Xunit;

namespace Alea.NetAPI.Tests
{
	public class DataTests
	{
		private static string[] Walk( IDataArea area )
		{
			return area.Select( c => string.Join( "|", c.Coordinates ) + "=" + c ).ToArray();
		}

		[Fact]
		public void CubeFilesExportAndImport()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			string file = Path.Combine( TestDatabase.Folder, "CubeFiles.txt" );
			// ';' separates fields and ',' is the decimal mark, so 3.5 appears as 3,5, with one
			// line per base value.
			trade.Export( file, ';', ',' );
			Assert.Contains( "Oslo;Coffee;Price;3,5", File.ReadAllLines( file ) );
			Assert.Equal( 5, File.ReadAllLines( file ).Length );
			trade.Export( file, ';', new CultureInfo( "en-US" ) );
			Assert.Contains( "Oslo;Coffee;Price;3.5", File.ReadAllLines( file ) );

			trade.Export( file );
			// Clear empties the cube, so the Import below must restore the value from the default
			// export just written.
			trade.Clear();
			trade.DeleteCellValue( "Oslo", "Coffee", "Price" );
			Assert.True( trade.Import( file, null ) );
			Assert.Equal( 3.5, trade.GetCellValue( "Oslo", "Coffee", "Price" ) );

			File.WriteAllLines( file, new[] { "Qty;Tea;Rome;4", "Qty;Tea;Paris;5", "Qty;Coffee;Bergen;6" } );
			string errors = Path.Combine( TestDatabase.Folder, "CubeFiles.err" );
			// The list gives each dimension's file column in cube order (City 2, Item 1, Kind 0)
			// and then the value's column (3). The Paris row fails, so Import returns false and
			// logs that row, while the Rome and Bergen rows still load.
			Assert.False( trade.Import( file, errors, ';', new ArrayList { 2, 1, 0, 3 } ) );
			Assert.StartsWith( "Qty;Tea;Paris;5;", File.ReadAllText( errors ) );
			Assert.Equal( 4.0, trade.GetCellValue( "Rome", "Tea", "Qty" ) );
			Assert.Equal( 6.0, trade.GetCellValue( "Bergen", "Coffee", "Qty" ) );
			// With no column given for the value, Import throws instead of returning false.
			Assert.Throws<AleaException>( () => trade.Import( file, errors, new ArrayList { 0, 1, 2 } ) );
		}

		[Fact]
		public void DataAreasWalkTheirCells()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			IDataArea area = trade.CreateDataArea( "Oslo", null, "Qty" );
			Assert.Equal( new[] { "Oslo|Goods|Qty=10", "Oslo|Tea|Qty=10", "Oslo|Coffee|Qty=" }, Walk( area ) );
			Assert.Null( area.CurrentData );

			area = trade.CreateDataArea( new StringCollection[] { new StringCollection { "Bergen", "Rome" }, null, new StringCollection { "Qty" } } );
			// Suppressing nulls drops the empty Bergen Coffee and Rome Tea cells from later walks.
			area.Parameters.SuppressNullValue = true;
			Assert.Equal( new[] { "Bergen|Goods|Qty=5", "Bergen|Tea|Qty=5", "Rome|Goods|Qty=7", "Rome|Coffee|Qty=7" }, Walk( area ) );
			Assert.Throws<AleaException>( () => trade.CreateDataArea( "Oslo", "Tea" ) );

			area = trade.CreateDataArea();
			area[ "City" ].Subset = trade.Dimensions[ "City" ].Subsets[ "Nordic cities" ];
			area[ 1 ].Type = ElemementsAreaType.ConsolidatedElements;
			area[ "Kind" ].AddRange( new[] { "Qty" } );
			// Limiting Item to consolidations leaves only Goods, and City follows the subset's
			// order, Bergen before Oslo.
			Assert.Equal( new[] { "Bergen|Goods|Qty=5", "Oslo|Goods|Qty=10" }, Walk( area ) );
			area[ 1 ].Type = ElemementsAreaType.BaseElements;
			area[ "City" ].Clear();
			area[ "City" ].AddRange( trade.Dimensions[ "City" ].Elements[ "Capitals" ].Children );
			area.Parameters.SuppressNullValue = true;
			Assert.Equal( new[] { "Oslo|Tea|Qty=10", "Rome|Coffee|Qty=7" }, Walk( area ) );
			// WholeDimension widens City to all seven elements while the other settings still
			// apply, giving nine cells.
			area[ 0 ].WholeDimension = true;
			Assert.Equal( 9, Walk( area ).Length );

			area.Activate();
			// ReadData steps through the cells one per call in walk order, and the whole City
			// dimension starts at All.
			ICell cell = area.ReadData();
			Assert.Equal( "All|Tea|Qty", string.Join( "|", cell.Coordinates ) );
			Assert.Same( cell, area.CurrentData );
			while( area.ReadData() != null )
			{
			}
			Assert.Null( area.CurrentData );
		}

		[Fact]
		public void DataAreaParametersFilterCells()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			IDataArea area = trade.CreateDataArea( null, "Tea", "Qty" );
			area.Parameters.SuppressNullValue = true;
			// North is 20, from Oslo 10 plus Bergen 5 at weight 2. South and Rome drop out because
			// Rome holds no Tea.
			Assert.Equal( new[] { "All|Tea|Qty=20", "North|Tea|Qty=20", "Oslo|Tea|Qty=10", "Bergen|Tea|Qty=5", "Capitals|Tea|Qty=10" }, Walk( area ) );
			area.Parameters.BaseValuesOnly = true;
			Assert.Equal( new[] { "Oslo|Tea|Qty=10", "Bergen|Tea|Qty=5" }, Walk( area ) );
			area.Parameters.BaseValuesOnly = false;
			area.Parameters.SuppressConsolidated = true;
			Assert.Equal( new[] { "Oslo|Tea|Qty=10", "Bergen|Tea|Qty=5" }, Walk( area ) );
			area.Parameters.SuppressConsolidated = false;

			area.Parameters.FirstOperator = DataAreaOperator.Greater;
			area.Parameters.FirstValue = 5;
			// Greater is strict: Bergen's 5 drops, leaving 20, 20, 10 and 10.
			Assert.Equal( 4, Walk( area ).Length );
			area.Parameters.SecondOperator = DataAreaOperator.Less;
			area.Parameters.SecondValue = 20;
			// Both conditions must hold, which keeps only values above 5 and below 20.
			Assert.Equal( new[] { "Oslo|Tea|Qty=10", "Capitals|Tea|Qty=10" }, Walk( area ) );
			area.Parameters.FirstOperator = DataAreaOperator.Equal;
			area.Parameters.FirstValue = 5;
			area.Parameters.SecondOperator = DataAreaOperator.None;
			Assert.Equal( new[] { "Bergen|Tea|Qty=5" }, Walk( area ) );
			area.Parameters.FirstOperator = DataAreaOperator.Like;
			area.Parameters.FirstValue = 1;
			Assert.Equal( new[] { "Oslo|Tea|Qty=10", "Capitals|Tea|Qty=10" }, Walk( area ) );
		}

		[Fact]
		public void DataAreasWriteHashAndActivate()
		{
			IServer server = TestDatabase.Open();
			ICube trade = server.Cubes[ "Trade" ];
			IDataArea area = trade.CreateDataArea( "Oslo", null, null );
			area[ "City" ].Add( "Bergen" );
			area[ "Kind" ].AddRange( new StringCollection { "Price", "Remark" } );
			string hash = area.CalculateHash( true, "key" );
			// The hash depends on the selected elements, not on how the area was built.
			Assert.Equal( hash, trade.CreateDataArea( new StringCollection[] { new StringCollection { "Oslo", "Bergen" }, null, new StringCollection { "Price", "Remark" } } ).CalculateHash( true, "key" ) );
			Assert.NotEqual( hash, area.CalculateHash( true, "other" ) );
			Assert.NotEqual( hash, area.CalculateHash( false, "key" ) );

			area.SetValues( 2.5 );
			// "noted" lands only in Remark, the text element, and the Price cells keep 2.5.
			area.SetValues( "noted" );
			Assert.Equal( 2.5, trade.GetCellValue( "Bergen", "Tea", "Price" ) );
			Assert.Equal( "noted", trade.GetCellValue( "Oslo", "Coffee", "Remark" ) );
			// Oslo's two items at 2.5 count once and Bergen's count twice, so North Goods is 5 +
			// 10 = 15.
			Assert.Equal( 2.5 * 2 + 2 * 2.5 * 2, trade.GetCellValue( "North", "Goods", "Price" ) );
			// The writes change the hash, so with the flag true the hash reflects cell contents.
			Assert.NotEqual( hash, area.CalculateHash( true, "key" ) );
			area.DeleteValues();
			Assert.Null( trade.GetCellValue( "North", "Goods", "Price" ) );
			Assert.Null( trade.GetCellValue( "Oslo", "Tea", "Remark" ) );
			Assert.Equal( 10.0, trade.GetCellValue( "Oslo", "Tea", "Qty" ) );

			IDataArea second = trade.CreateDataArea();
			area.Activate();
			Assert.True( area.IsActivated );
			second.Activate();
			Assert.False( area.IsActivated );
			Assert.True( second.IsActivated );
			second.Deactivate();
			Assert.False( second.IsActivated );
			area.Dispose();
			Assert.True( area.IsDisposed );
			Assert.Throws<ObjectDisposedException>( () => area.ReadData() );
		}

		[Fact]
		public void DataImportExportThroughText()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			IDataImportExport export = trade.CreateDataImportExport();
			StringWriter text = new StringWriter();
			export.Export( text );
			string[] lines = text.ToString().Split( Environment.NewLine, StringSplitOptions.RemoveEmptyEntries );
			Assert.Equal( 5, lines.Length );
			Assert.Contains( "\"Oslo\"\t\"Coffee\"\t\"Price\"\t3.5", lines );
			Assert.Contains( "\"Oslo\"\t\"Tea\"\t\"Remark\"\t\"fresh\"", lines );

			// A tab inside text is exported as ^d, which Import turns back into a tab.
			trade.PutCellValue( "a\tb", "Rome", "Tea", "Remark" );
			text = new StringWriter();
			export.Export( text );
			Assert.Contains( "\"Rome\"\t\"Tea\"\t\"Remark\"\t\"a^db\"", text.ToString() );

			trade.CreateDataArea().DeleteValues();
			Assert.True( export.Import( new StringReader( text.ToString() ) ) );
			Assert.Equal( 3.5, trade.GetCellValue( "Oslo", "Coffee", "Price" ) );
			Assert.Equal( "a\tb", trade.GetCellValue( "Rome", "Tea", "Remark" ) );
			// All's Qty is North's 20 plus Rome's 7, so 27 shows that every base value was
			// restored.
			Assert.Equal( 27.0, trade.GetCellValue( "All", "Goods", "Qty" ) );
		}

		[Fact]
		public void DataImportWithColumnsDefaultsNotesAndErrors()
		{
			ICube trade = TestDatabase.Open().Cubes[ "Trade" ];
			// Columns in file order: Item 0, an ignored column 1, City 2, value 3 and note 4. The
			// de-DE culture makes ',' the decimal mark.
			IDataImportExport import = trade.CreateDataImportExport( ';', new CultureInfo( "de-DE" ), false, false, "Item", "", "City", "[Value]", "[Note]" );
			// Kind has no column, so the import stays invalid until a default element covers it.
			Assert.False( import.Valid );
			import.SetDefaultElements( null, null, "Price" );
			Assert.True( import.Valid );

			StringWriter errors = new StringWriter();
			string input = "Tea;x;Rome;1,5;cheap\nTea;x;Paris;2\nCoffee;x;Bergen;;\"no value\"\n";
			// The Paris row fails, so Import returns false, yet the other rows load, including a
			// note on a cell that has no value.
			Assert.False( import.Import( new StringReader( input ), errors ) );
			Assert.Equal( 1.5, trade.GetCellValue( "Rome", "Tea", "Price" ) );
			Assert.Equal( "cheap", trade.GetCellNote( "Rome", "Tea", "Price" ) );
			Assert.Equal( "no value", trade.GetCellNote( "Bergen", "Coffee", "Price" ) );
			Assert.StartsWith( "Paris\tTea\tPrice\t2\t", errors.ToString() );
			// With neither a Kind column nor a default, Import throws even on empty input.
			Assert.Throws<AleaException>( () => trade.CreateDataImportExport( "City", "Item" ).Import( new StringReader( "" ) ) );

			import.SqueezeColumns();
			Assert.Equal( 1, import[ "City" ].Column );
			Assert.Equal( 2, import.ValueDescription.Column );
			Assert.Equal( 3, import.NoteDescription.Column );
			StringWriter text = new StringWriter();
			import.Export( text );
			// Only cells under the default Kind, Price, are written. Bergen Coffee, which holds a
			// note but no value, is absent, and notes are written without quotes.
			Assert.Equal( "\"Coffee\";\"Oslo\";3,5;" + Environment.NewLine + "\"Tea\";\"Rome\";1,5;cheap" + Environment.NewLine, text.ToString() );

			trade.PutCellNote( "two\nlines\r\n", "Rome", "Tea", "Price" );
			text = new StringWriter();
			import.Export( text );
			Assert.True( import.Import( new StringReader( text.ToString() ) ) );
			Assert.Equal( "two\nlines\r\n", trade.GetCellNote( "Rome", "Tea", "Price" ) );
		}
	}
}
