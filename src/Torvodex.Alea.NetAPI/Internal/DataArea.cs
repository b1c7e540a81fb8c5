/*
 * Describes a block of cube cells as one element selection per dimension and walks the cross
 * product of those selections, reading each cell through a Cell object. Reading works as a cursor:
 * Activate registers the area with the server and starts a lazy walk filtered by the parameters,
 * ReadData advances it, and CurrentData keeps the last cell. Bulk deletes and writes, hashing and
 * export walk the same coordinates on their own. DataAreaParameters holds the two numeric
 * conditions and the suppression switches. ElementsArea turns a dimension, a subset or a name list
 * into an ordered element list.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.ErrorCodes;

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Globalization;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// An area of cube cells: one <see cref="ElementsArea"/> per dimension of the cube.
	/// Its cells are walked in the library through the cube's cell calls.
	/// </summary>
	internal class DataArea : ObjectBase, IDataArea
	{
		#region Instance Variables

		private Cube _cube;
		private Server _server;
		private ElementsArea[] _elementsAreas;
		private DataAreaParameters _parameters = new DataAreaParameters();
		private IEnumerator<Cell> _reader;
		private Cell _currentData;
		private bool _activated;
		private bool _disposed;

		#endregion

		#region Constructors and Finalizers

		public DataArea( Cube cube )
		{
			_cube = cube;
			_server = ( Server )cube.Server;
			// Every dimension starts as a whole-dimension selection, so an area with no further
			// setup covers the whole cube.
			_elementsAreas = new ElementsArea[ cube.Dimensions.Count ];
			for( int i = 0; i < _elementsAreas.Length; i++ )
			{
				_elementsAreas[ i ] = new ElementsArea( cube.Dimensions[ i ] );
			}
		}

		public DataArea( Cube cube, StringCollection[] dimensionElements ) : this( cube )
		{
			// The array must have one entry per cube dimension; a null or empty entry leaves that
			// dimension whole.
			CheckDimensionCount( dimensionElements.Length );
			for( int i = 0; i < dimensionElements.Length; i++ )
			{
				if( dimensionElements[ i ] != null && dimensionElements[ i ].Count > 0 )
				{
					_elementsAreas[ i ].AddRange( dimensionElements[ i ] );
				}
			}
		}

		public DataArea( Cube cube, params string[] dimensionElements ) : this( cube )
		{
			CheckDimensionCount( dimensionElements.Length );
			for( int i = 0; i < dimensionElements.Length; i++ )
			{
				if( !string.IsNullOrEmpty( dimensionElements[ i ] ) )
				{
					_elementsAreas[ i ].Add( dimensionElements[ i ] );
				}
			}
		}

		#endregion

		#region Private Members

		private void CheckDimensionCount( int count )
		{
			if( count != _elementsAreas.Length )
			{
				throw new AleaException(
					"The data area does not match the number of dimensions of this cube",
					( int )VBApiErrorCodes.MDSVBAERR_WRONG_DIMCOUNT );
			}
		}

		private void CheckDisposed()
		{
			if( _disposed )
			{
				throw new ObjectDisposedException( "DataArea" );
			}
		}

		/// <summary>
		/// Gets every coordinate of the area, the last dimension changing fastest.
		/// </summary>
		private IEnumerable<string[]> CellCoordinates( bool withoutConsolidated )
		{
			List<IElement>[] lists = new List<IElement>[ _elementsAreas.Length ];
			for( int i = 0; i < lists.Length; i++ )
			{
				lists[ i ] = _elementsAreas[ i ].GetElements();
				if( withoutConsolidated )
				{
					// Consolidated elements are dropped before the walk when asked, which can
					// empty a dimension's list.
					lists[ i ].RemoveAll( delegate( IElement e ) { return e.ElementType == ElementType.Consolidation; } );
				}
				// If any dimension selects no element, the walk ends before yielding anything.
				if( lists[ i ].Count == 0 )
				{
					yield break;
				}
			}

			// Works like an odometer: the last dimension advances first and rolls over into the
			// one before. With 2 and 3 elements the order is (0,0), (0,1), (0,2), (1,0), (1,1),
			// (1,2); then every position rolls back to 0 and the walk ends.
			int[] position = new int[ lists.Length ];
			while( true )
			{
				// A new array per cell, so a caller may keep a yielded coordinate set while the
				// walk goes on.
				string[] coordinates = new string[ lists.Length ];
				for( int i = 0; i < lists.Length; i++ )
				{
					coordinates[ i ] = lists[ i ][ position[ i ] ].Name;
				}
				yield return coordinates;

				int dimension = lists.Length - 1;
				while( dimension >= 0 && ++position[ dimension ] == lists[ dimension ].Count )
				{
					position[ dimension-- ] = 0;
				}
				// Reached only after the first dimension rolls over, that is, after the last
				// combination was yielded.
				if( dimension < 0 )
				{
					yield break;
				}
			}
		}

		/// <summary>
		/// Gets the cells of the area that pass the parameters.
		/// </summary>
		private IEnumerable<Cell> Cells()
		{
			foreach( string[] coordinates in CellCoordinates( _parameters.SuppressConsolidated ) )
			{
				// Each candidate costs one server read of its value and flags.
				Cell cell = new Cell( _cube, coordinates );
				object value = cell.Value;
				// Filters in this order: empty values when suppressed, consolidated cells when
				// only base values are wanted, then the two value conditions.
				if( ( value == null && _parameters.SuppressNullValue ) ||
					( _parameters.BaseValuesOnly && cell.IsReadOnly ) ||
					!_parameters.Matches( value ) )
				{
					continue;
				}
				yield return cell;
			}
		}

		/// <summary>
		/// Gets the base cells of the area that take a text (or a number).
		/// </summary>
		private IEnumerable<string[]> BaseCellCoordinates( bool textCells )
		{
			foreach( string[] coordinates in CellCoordinates( true ) )
			{
				// Consolidated elements are already excluded; each remaining cell is read once to
				// learn whether it holds text.
				if( new Cell( _cube, coordinates ).IsTextCell == textCells )
				{
					yield return coordinates;
				}
			}
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Reads the next cell for <see cref="DataImportExport.Export"/>: its coordinates, its value and,
		/// when the export has a note column, its note; formatted as the export's settings say. Null at the end.
		/// </summary>
		internal StringCollection ExportData( DataImportExport dataImportExport )
		{
			ICell cell = ReadData();
			if( cell == null )
			{
				return null;
			}

			// Quotes wrap the coordinates and text values only; numbers are written bare.
			string quote = dataImportExport.QuoteValues ? "\"" : string.Empty;
			StringCollection values = new StringCollection();
			foreach( string coordinate in cell.Coordinates )
			{
				values.Add( quote + coordinate + quote );
			}

			object value = cell.Value;
			if( value is string )
			{
				values.Add( quote + value + quote );
			}
			else
			{
				// A null value becomes an empty string here; numbers use the export's culture, or
				// the invariant culture when none is set.
				values.Add( Convert.ToString( value, dataImportExport.CultureInfo ?? CultureInfo.InvariantCulture ) );
			}

			if( dataImportExport.NoteDescription.Type == CoordinateDescriptionType.Column )
			{
				values.Add( cell.Note ?? string.Empty );
			}
			return values;
		}

		#endregion

		#region IDataArea Members

		public void Activate()
		{
			CheckDisposed();
			// Activating again restarts the walk from the first cell and clears CurrentData.
			_server.ActiveteDataArea( this );
			_activated = true;
			_reader = Cells().GetEnumerator();
			_currentData = null;
		}

		public void Deactivate()
		{
			if( _activated )
			{
				_activated = false;
				_reader = null;
				_server.ClearActiveDataArea();
			}
		}

		public void DeleteValues()
		{
			CheckDisposed();
			// Only non-consolidated coordinates are deleted, and the parameters do not filter
			// them.
			foreach( string[] coordinates in CellCoordinates( true ) )
			{
				_cube.DeleteCellValue( coordinates );
			}
		}

		public void SetValues( double value )
		{
			CheckDisposed();
			// A number goes only to base cells that do not hold text, and a text value only to
			// text cells (in the overload below).
			foreach( string[] coordinates in BaseCellCoordinates( false ) )
			{
				_cube.PutCellValue( value, coordinates );
			}
		}

		public void SetValues( string value )
		{
			CheckDisposed();
			foreach( string[] coordinates in BaseCellCoordinates( true ) )
			{
				_cube.PutCellValue( value, coordinates );
			}
		}

		/// <summary>
		/// Reads the next cell of the area; activates the area first when it is not active.
		/// </summary>
		public ICell ReadData()
		{
			CheckDisposed();
			if( !_activated )
			{
				Activate();
			}
			// At the end of the walk both the result and CurrentData become null; later calls keep
			// returning null until the area is activated again.
			_currentData = _reader.MoveNext() ? _reader.Current : null;
			return _currentData;
		}

		public ICell CurrentData
		{
			get { return _currentData; }
		}

		public IDataAreaParameters Parameters
		{
			get { return _parameters; }
		}

		public IElementsArea this[ int index ]
		{
			get { return _elementsAreas[ index ]; }
		}

		public IElementsArea this[ string name ]
		{
			get { return _elementsAreas[ _cube.Dimensions.GetIndex( name ) ]; }
		}

		public int CoordinatesCount
		{
			get { return _elementsAreas.Length; }
		}

		public IEnumerable<IElementsArea> Coordinates
		{
			get { return _elementsAreas; }
		}

		public bool IsDisposed
		{
			get { return _disposed; }
		}

		public bool IsActivated
		{
			get { return _activated; }
		}

		public ICube Cube
		{
			get { return _cube; }
		}

		/// <summary>
		/// Hashes the values (and, if wanted, the coordinates) of the cells that the area walks with the key.
		/// </summary>
		public string CalculateHash( bool includeElementNames, string hashKey )
		{
			CheckDisposed();
			StringBuilder text = new StringBuilder();
			// Uses its own walk with the same filters as ReadData, so the cursor position is
			// untouched.
			foreach( Cell cell in Cells() )
			{
				if( includeElementNames )
				{
					// Each cell adds one line of its coordinates and value separated by tabs, such
					// as "USA\tBoats\tUnits\t60\n"; without names, only the value and the newline.
					text.Append( string.Join( "\t", cell.Coordinates ) );
					text.Append( '\t' );
				}
				text.Append( Convert.ToString( cell.Value, CultureInfo.InvariantCulture ) );
				text.Append( '\n' );
			}

			using( HMACSHA256 hmac = new HMACSHA256( Encoding.UTF8.GetBytes( hashKey ?? string.Empty ) ) )
			{
				// The result is the HMAC-SHA256 of the UTF-8 text, written as 64 uppercase
				// hexadecimal characters.
				return Convert.ToHexString( hmac.ComputeHash( Encoding.UTF8.GetBytes( text.ToString() ) ) );
			}
		}

		public IEnumerator<ICell> GetEnumerator()
		{
			// Each enumeration re-activates the area, so it starts from the first cell and moves
			// the shared cursor.
			Activate();
			ICell cell;
			while( ( cell = ReadData() ) != null )
			{
				yield return cell;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			if( !_disposed )
			{
				// Disposing deactivates first; after that, the calls that check disposal throw
				// ObjectDisposedException.
				Deactivate();
				_disposed = true;
			}
		}

		#endregion
	}

	internal class DataAreaParameters : ObjectBase, IDataAreaParameters
	{
		#region Instance Variables

		private DataAreaOperator _firstOperator;
		private DataAreaOperator _secondOperator;
		private double _firstValue;
		private double _secondValue;
		private bool _suppressNullValue;
		private bool _suppressConsolidated;
		private bool _baseValuesOnly;

		#endregion

		#region IDataAreaParameters Members

		public DataAreaOperator FirstOperator
		{
			get { return _firstOperator; }
			set { _firstOperator = value; }
		}

		public DataAreaOperator SecondOperator
		{
			get { return _secondOperator; }
			set { _secondOperator = value; }
		}

		public double FirstValue
		{
			get { return _firstValue; }
			set { _firstValue = value; }
		}

		public double SecondValue
		{
			get { return _secondValue; }
			set { _secondValue = value; }
		}

		public bool SuppressNullValue
		{
			get { return _suppressNullValue; }
			set { _suppressNullValue = value; }
		}

		public bool SuppressConsolidated
		{
			get { return _suppressConsolidated; }
			set { _suppressConsolidated = value; }
		}

		public bool BaseValuesOnly
		{
			get { return _baseValuesOnly; }
			set { _baseValuesOnly = value; }
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Checks a cell value against both conditions; a condition holds only for a number.
		/// </summary>
		internal bool Matches( object value )
		{
			// Both conditions must hold; an operator of None counts as met.
			return Matches( value, _firstOperator, _firstValue ) && Matches( value, _secondOperator, _secondValue );
		}

		private static bool Matches( object value, DataAreaOperator op, double conditionValue )
		{
			if( op == DataAreaOperator.None )
			{
				return true;
			}
			// Any other value, such as text or an empty cell, fails an active condition.
			if( !( value is double ) )
			{
				return false;
			}

			double number = ( double )value;
			switch( op )
			{
				case DataAreaOperator.Equal:
					return number == conditionValue;
				case DataAreaOperator.GreaterOrEqual:
					return number >= conditionValue;
				case DataAreaOperator.Greater:
					return number > conditionValue;
				case DataAreaOperator.LessOrEqual:
					return number <= conditionValue;
				case DataAreaOperator.Less:
					return number < conditionValue;
				case DataAreaOperator.NotEqual:
					return number != conditionValue;
				// Every operator not listed above lands here. For example, 1234.5 matches 12,
				// since "1234.5" starts with "12".
				default:
					// Like: the number's text begins with the condition's text
					return number.ToString( CultureInfo.InvariantCulture ).StartsWith(
						conditionValue.ToString( CultureInfo.InvariantCulture ), StringComparison.Ordinal );
			}
		}

		#endregion
	}

	internal class ElementsArea : ObjectBase, IElementsArea
	{
		#region Instance Variables

		private IDimension _dimension;
		private ISubset _subset;
		private List<string> _elements = new List<string>();
		private ElemementsAreaType _type = ElemementsAreaType.WholeDimension;

		#endregion

		#region Constructors and Finalizers

		public ElementsArea( IDimension dimension )
		{
			_dimension = dimension;
		}

		#endregion

		#region Internal Members

		/// <summary>
		/// Gets the elements that the area selects, in order.
		/// </summary>
		internal List<IElement> GetElements()
		{
			// Builds a new list on each call, so callers may remove items from it.
			List<IElement> elements = new List<IElement>();
			switch( _type )
			{
				case ElemementsAreaType.Subset:
					elements.AddRange( _subset.Elements );
					break;

				case ElemementsAreaType.List:
					foreach( string name in _elements )
					{
						// Names are used in the order they were added, duplicates included.
						elements.Add( _dimension.Elements[ name ] );
					}
					break;

				default:
					foreach( IElement element in _dimension.Elements )
					{
						// A whole-dimension area keeps every element; a consolidated-elements area
						// keeps only consolidations, and any other type keeps only
						// non-consolidated ones.
						if( _type == ElemementsAreaType.WholeDimension ||
							( element.ElementType == ElementType.Consolidation ) == ( _type == ElemementsAreaType.ConsolidatedElements ) )
						{
							elements.Add( element );
						}
					}
					break;
			}
			return elements;
		}

		#endregion

		#region IElementsArea Members

		public IDimension Dimension
		{
			get { return _dimension; }
		}

		public ISubset Subset
		{
			get { return _subset; }
			set
			{
				_subset = value;
				// Setting a subset switches the area to it; setting null returns to the whole
				// dimension.
				_type = value == null ? ElemementsAreaType.WholeDimension : ElemementsAreaType.Subset;
			}
		}

		public bool WholeDimension
		{
			get { return _type == ElemementsAreaType.WholeDimension; }
			// Turning WholeDimension off selects the added names; if none were added, the area is
			// empty.
			set { _type = value ? ElemementsAreaType.WholeDimension : ElemementsAreaType.List; }
		}

		public ElemementsAreaType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public void Clear()
		{
			_elements.Clear();
			_subset = null;
			_type = ElemementsAreaType.WholeDimension;
		}

		public void Add( string elementName )
		{
			_elements.Add( elementName );
			// Adding a name switches the area to a list of the added names.
			_type = ElemementsAreaType.List;
		}

		public void AddRange( IEnumerable<string> stringCollection )
		{
			foreach( string elementName in stringCollection )
			{
				Add( elementName );
			}
		}

		public void AddRange( IEnumerable<IElement> elementCollection )
		{
			foreach( IElement element in elementCollection )
			{
				Add( element.Name );
			}
		}

		public void AddRange( StringCollection stringCollection )
		{
			foreach( string elementName in stringCollection )
			{
				Add( elementName );
			}
		}

		#endregion
	}
}
