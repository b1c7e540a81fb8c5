/*
 * Models one cube cell, addressed by one element name per dimension. It reads the cell's value and
 * state flags from the server lazily and caches them until a coordinate changes or a write goes
 * through. Writes, deletes and notes go straight to the cube's cell calls. The client-side
 * ReadOnly switch turns those calls into no-ops, while IsReadOnly reports the server's
 * consolidated flag.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;

	using System;
	using System.Collections.Generic;
	using System.Globalization;

	internal class Cell : ObjectBase, ICell
	{
		#region Instance Variables

		private Cube _cube;
		private string[] _coordinates;
		private object _value;
		private int _flags;
		private bool _invalid = true;
		private bool _readOnly;

		#endregion

		#region Constructors and Finalizers

		public Cell( Cube cube, ICollection<string> elements )
		{
			if( elements == null )
			{
				throw new ArgumentNullException( "elements" );
			}

			_cube = cube;
			_coordinates = new string[ elements.Count ];
			// The names are copied, so later changes to the caller's collection do not move this
			// cell.
			elements.CopyTo( _coordinates, 0 );
		}

		#endregion

		#region Private Members

		private void Load()
		{
			if( _invalid )
			{
				ReadValue();
				_invalid = false;
			}
		}

		#endregion

		#region ICell Members

		public string this[ int index ]
		{
			get { return _coordinates[ index ]; }
			set
			{
				_coordinates[ index ] = value;
				// Moving the cell drops the cached value and flags; the next read fetches them for
				// the new address.
				_invalid = true;
			}
		}

		public string this[ string name ]
		{
			// Dimension names resolve case-insensitively to a position; an unknown name throws
			// from GetIndex.
			get { return this[ _cube.Dimensions.GetIndex( name ) ]; }
			set { this[ _cube.Dimensions.GetIndex( name ) ] = value; }
		}

		public ICube Cube
		{
			get { return _cube; }
		}

		/// <summary>
		/// A consolidated cell is computed by the server and cannot be written.
		/// </summary>
		public bool IsReadOnly
		{
			get
			{
				Load();
				return ( _flags & ServerConstants.CS_CONSOLIDATED ) != 0;
			}
		}

		public bool IsTextCell
		{
			get
			{
				Load();
				return ( _flags & ServerConstants.CS_STRING ) != 0;
			}
		}

		public object Value
		{
			get
			{
				Load();
				return _value;
			}
			set
			{
				// With ReadOnly set, the write is skipped without an error.
				if( !_readOnly )
				{
					_cube.PutCellValue( value, _coordinates );
					_invalid = true;
				}
			}
		}

		public string Note
		{
			get { return ReadNote(); }
			set
			{
				if( !_readOnly )
				{
					_cube.PutCellNote( value, _coordinates );
				}
			}
		}

		public void DeleteValue()
		{
			if( !_readOnly )
			{
				_cube.DeleteCellValue( _coordinates );
				_invalid = true;
			}
		}

		public void DeleteNote()
		{
			if( !_readOnly )
			{
				_cube.DeleteCellNote( _coordinates );
			}
		}

		public override string ToString()
		{
			return ToStringNull() ?? string.Empty;
		}

		public string ToStringNull()
		{
			object value = Value;
			return value == null ? null : Convert.ToString( value, CultureInfo.CurrentCulture );
		}

		public double ToDouble()
		{
			return ToDoubleNullable() ?? double.NaN;
		}

		public double? ToDoubleNullable()
		{
			object value = Value;
			if( value == null )
			{
				return null;
			}
			return Convert.ToDouble( value, CultureInfo.CurrentCulture );
		}

		public bool Invalid
		{
			get { return _invalid; }
			set { _invalid = value; }
		}

		public object ReadValue()
		{
			_value = _cube.GetCellValue( _coordinates );
			// The flags come from the server handle right after the value call that fills them, so
			// nothing may run on the handle in between.
			_flags = Ipo.GetFlags( _cube.Server.ServerHandle );
			_invalid = true;
			return _value;
		}

		public string ReadNote()
		{
			return _cube.GetCellNote( _coordinates );
		}

		public bool ReadOnly
		{
			get { return _readOnly; }
			set { _readOnly = value; }
		}

		public CellValueType ValueType
		{
			get
			{
				object value = Value;
				if( value == null )
				{
					return CellValueType.Null;
				}
				return value is string ? CellValueType.Text : CellValueType.Number;
			}
		}

		public int CoordinatesCount
		{
			get { return _coordinates.Length; }
		}

		public IEnumerable<string> Coordinates
		{
			get { return _coordinates; }
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			Cell cell = ( Cell )MemberwiseClone();
			// The coordinates array is copied so the clone can be moved without moving this cell;
			// the cube is shared.
			cell._coordinates = ( string[] )_coordinates.Clone();
			return cell;
		}

		#endregion
	}
}
