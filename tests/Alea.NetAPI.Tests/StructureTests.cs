/*
 * Tests how the dimensions, elements, attribute tables, subsets and cubes of the test database are
 * read, using a fresh copy per test. Some checks open a second session with TestDatabase.Session
 * to see what a write or a read left on the server. The City dimension, reached through City, has
 * All over North (Oslo, Bergen) and South (Rome), plus Capitals over Oslo and Rome.
 */
using System;
using System.Linq;

using Torvodex.Alea.NetAPI;
using Xunit;

namespace Alea.NetAPI.Tests
{
	public class StructureTests
	{
		private static IDimension City( IServer server )
		{
			// The lowercase name still finds City, so dimension lookup ignores case.
			return server.Dimensions[ "city" ];
		}

		[Fact]
		public void DimensionsAndTheirInformation()
		{
			IServer server = TestDatabase.Open();
			Assert.Equal( new[] { "City", "Item", "Kind" }, server.Dimensions.Names );
			Assert.Same( server.Dimensions[ 0 ], City( server ) );
			Assert.Throws<AleaException>( () => server.Dimensions[ "Nothing" ] );
			// Unlike the indexer, TryGetMember returns null for an unknown name.
			Assert.Null( server.Dimensions.TryGetMember( "Nothing" ) );

			IDimensionInformation information = City( server ).DimensionInformation;
			Assert.Equal( 7, information.ElementsCount );
			Assert.Equal( "CityAccess", information.DataAccessCube );
			Assert.Equal( "LastUpdate=" + information.LastUpdate, information.ToString() );

			server.Dimensions[ "City" ].Elements[ "Rome" ][ 0, "Code" ] = "RMA";
			// Writing an attribute advances the dimension's LastUpdate, as seen from a new
			// session.
			Assert.True( City( TestDatabase.Session( server.ServerDatabaseName ) ).DimensionInformation.LastUpdate > information.LastUpdate );
		}

		[Fact]
		public void ElementsHierarchyAndInformation()
		{
			IServer server = TestDatabase.Open();
			Assert.Equal( new[] { "All", "North", "Oslo", "Bergen", "South", "Rome", "Capitals" }, City( server ).Elements.Names );
			Assert.Equal( ElementType.Consolidation, City( server ).Elements[ "North" ].ElementType );
			// All is two levels above Oslo, through North.
			Assert.Equal( 2, City( server ).Elements[ "All" ].ElementLevel );
			Assert.Equal( 0, City( server ).Elements[ "Oslo" ].ElementLevel );
			Assert.Equal( ElementType.Text, server.Dimensions[ "Kind" ].Elements[ "Remark" ].ElementType );

			// Only elements without a parent are listed here.
			Assert.Equal( new[] { "All", "Capitals" }, City( server ).HierarchyElements.Names );
			IElement north = City( server ).Elements[ "North" ];
			Assert.Equal( new[] { "Oslo", "Bergen" }, north.Children.Names );
			// Bergen counts twice toward North and Oslo once.
			Assert.Equal( 2.0, City( server ).Weight( "North", "Bergen" ) );
			Assert.Equal( 1.0, City( server ).Weight( "North", "Oslo" ) );
			// Rome is not a child of North, so asking for its weight throws.
			Assert.Throws<AleaException>( () => City( server ).Weight( "North", "Rome" ) );
			Assert.Equal( new[] { "North", "Capitals" }, City( server ).Elements[ "Oslo" ].Parents.Names );

			IElementInformation information = City( server ).Elements[ "Oslo" ].ElementInformation;
			Assert.True( information.IsBaseElement );
			Assert.False( information.IsConsolidationElement || information.IsTextElement || information.IsRuleElement );
			Assert.Equal( 0, information.ChildCount );
			Assert.Equal( 2, information.ParentCount );
			Assert.Equal( "ElementType=Consolidation, ElementLevel=1, ChildCount=2, ParentCount=1", north.ElementInformation.ToString() );
			Assert.True( server.Dimensions[ "Kind" ].Elements[ "Remark" ].ElementInformation.IsTextElement );

			// An existing name, whatever its casing, returns that element with its stored name,
			// while a new name such as Paris throws here.
			Assert.Equal( "Bergen", City( server ).CreateElement( "bergen" ).Name );
			Assert.Throws<AleaException>( () => City( server ).CreateElement( "Paris" ) );

			// The flat hierarchy is depth-first from each root, so Oslo and Rome appear once under
			// each parent. Four of its nine entries are consolidations.
			Assert.Equal( new[] { "All", "North", "Oslo", "Bergen", "South", "Rome", "Capitals", "Oslo", "Rome" },
				City( server ).HierarchyElements.FlatHierarchy().Names );
			Assert.Equal( new[] { "Oslo", "Bergen", "Rome", "Oslo", "Rome" }, City( server ).HierarchyElements.FlatHierarchy( ElementType.Base ).Names );
			Assert.Equal( 4, City( server ).HierarchyElements.FlatHierarchy( ElementType.Consolidation ).Count );
		}

		[Fact]
		public void AttributeTablesFieldsAndValues()
		{
			IServer server = TestDatabase.Open();
			IAttributeTable table = City( server ).AttributeTables[ "Info" ];
			Assert.Equal( 1, table.Id );
			Assert.Equal( 4, table.FieldCount );
			Assert.Equal( 2, table.RecordCount );
			Assert.Equal( new[] { "Code", "Size", "Founded", "Coastal" }, table.Fields.Names );
			Assert.Equal( AttributeTableFieldType.Numeric, table.Fields[ "Size" ].Type );
			Assert.Equal( 1, table.Fields[ "Size" ].Decimals );
			Assert.Equal( 3, table.Fields[ "Code" ].Witdh );

			IElement oslo = City( server ).Elements[ "Oslo" ];
			// Reading by table and field objects gives the same value as reading by table index 0
			// and field name.
			Assert.Equal( "OSL", oslo[ table, table.Fields[ "Code" ] ] );
			Assert.Equal( 0.7, oslo[ 0, "Size" ] );
			Assert.Equal( new DateTime( 1048, 1, 1 ), oslo[ 0, "Founded" ] );
			Assert.Equal( true, oslo[ 0, "Coastal" ] );
			Assert.Equal( false, City( server ).Elements[ "Rome" ][ 0, "Coastal" ] );
			// An empty numeric field reads as null, but an empty text field reads as "".
			Assert.Null( City( server ).Elements[ "Bergen" ][ 0, "Size" ] );
			Assert.Equal( "", City( server ).Elements[ "Bergen" ][ 0, "Code" ] );

			oslo[ 0, "Size" ] = 1.26;
			oslo[ 0, "Founded" ] = new DateTime( 1050, 6, 30 );
			City( server ).ClearAttributeCache();
			// Size keeps one decimal, so 1.26 reads back as 1.3 once the cache is cleared.
			Assert.Equal( 1.3, oslo[ 0, "Size" ] );
			Assert.Equal( new DateTime( 1050, 6, 30 ), oslo[ 0, "Founded" ] );
			Assert.Equal( "ROM", City( server ).Elements[ "Rome" ][ 0, "Code" ] );
			// Code is three characters wide, so a four-character value is refused.
			Assert.Throws<AleaException>( () => oslo[ 0, "Code" ] = "OSLO" );
			Assert.Throws<AleaException>( () => oslo[ 0, "Missing" ] );
		}

		[Fact]
		public void AttributeCacheServesReadsUntilCleared()
		{
			IServer server = TestDatabase.Open();
			IElement oslo = City( server ).Elements[ "Oslo" ];
			Assert.Equal( "OSL", oslo[ 0, "Code" ] );
			City( TestDatabase.Session( server.ServerDatabaseName ) ).Elements[ "Oslo" ][ 0, "Code" ] = "OSX";
			// The cached value hides the other session's write until caching is turned off.
			Assert.Equal( "OSL", oslo[ 0, "Code" ] );
			City( server ).CacheAttributes = false;
			Assert.Equal( "OSX", oslo[ 0, "Code" ] );
		}

		[Fact]
		public void SubsetsAndTheirElements()
		{
			IServer server = TestDatabase.Open();
			Assert.Equal( new[] { "Nordic cities", "My cities" }, City( server ).Subsets.Names );
			ISubset nordic = City( server ).Subsets[ "Nordic cities" ];
			Assert.Equal( "NORD", nordic.ReferenceName );
			Assert.Equal( "admin", nordic.UserName );
			// The subset type is a flag set that combines Public and Static.
			Assert.Equal( SubsetTypes.Public | SubsetTypes.Static, nordic.SubsetType );
			Assert.True( nordic.SaveResultSets );
			Assert.False( City( server ).Subsets[ "My cities" ].SaveResultSets );
			Assert.Equal( SubsetTypes.Private, City( server ).Subsets[ "My cities" ].SubsetType );
			Assert.Equal( new[] { "Bergen", "Oslo" }, nordic.Elements.Names );
			Assert.Same( City( server ), nordic.Dimension );
		}

		[Fact]
		public void CubesInformationAndDimensions()
		{
			IServer server = TestDatabase.Open();
			Assert.Equal( new[] { "Trade", "Plan" }, server.Cubes.Names );
			ICube trade = server.Cubes[ "Trade" ];
			ICubeInformation2 information = ( ICubeInformation2 )trade.CubeInformation;
			Assert.Equal( CubeType.User, information.CubeType );
			Assert.Equal( 5, information.BaseValueCount );
			Assert.True( information.Visible );
			// Plan is hidden and uses only City and Item.
			Assert.False( ( ( ICubeInformation2 )server.Cubes[ "Plan" ].CubeInformation ).Visible );
			Assert.Equal( new[] { "City", "Item", "Kind" }, trade.Dimensions.Names );
			Assert.Equal( new[] { "City", "Item" }, server.Cubes[ "Plan" ].Dimensions.Names );

			// Reading a consolidated cell makes the server calculate one value, which a new
			// session sees in CalculatedValueCount.
			trade.GetCellValue( "All", "Goods", "Qty" );
			ICubeInformation after = TestDatabase.Session( server.ServerDatabaseName ).Cubes[ "Trade" ].CubeInformation;
			Assert.Equal( 1, after.CalculatedValueCount );
			Assert.Equal( "CubeType=User, LastUpdate=1, BaseValueCount=5, CalculatedValueCount=1", after.ToString() );
		}
	}
}
