/*
 * Captures a one-time snapshot of a cube's table info. A single GetTableInfo call is made by cube
 * name, after which the type code, update stamp, base and cached value counts and flags are read
 * from the handle into fields that the properties return.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;

	using System.Text;

	internal class CubeInformation : ObjectBase, ICubeInformation2
	{
		#region Instance Variables

		private CubeType _cubeType;
		private int _lastUpdate;
		private int _baseValueCount;
		private int _calculatedValueCount;
		private bool _visible;

		#endregion

		#region Constructors and Finalizers

		public CubeInformation( int serverHandle, Cube cube )
		{
			IpoEx.CallName( serverHandle, UniFunction.GetTableInfo, cube.Name );

			_cubeType = CubeType.Unknown;
			// 'S', 'U', 'A' and 'D' map to cube types. 'T' and any other code leave the type at
			// Unknown, as set just above.
			switch( Ipo.GetCType( serverHandle ) )
			{
				case 'S':
					_cubeType = CubeType.System;
					break;

				case 'U':
					_cubeType = CubeType.User;
					break;

				case 'A':
					_cubeType = CubeType.CubeAccessControl;
					break;

				case 'D':
					_cubeType = CubeType.DimensionAccessControl;
					break;

				case 'T':
					break;
			}

			_lastUpdate = Ipo.GetStamp( serverHandle );
			_baseValueCount = Ipo.GetValuesCount( serverHandle );
			_calculatedValueCount = Ipo.GetCachedValuesCount( serverHandle );
			// Visible is true when the TI_VISIBLE bit is set in the flags.
			_visible = ( Ipo.GetFlags( serverHandle ) & ServerConstants.TI_VISIBLE ) != 0;
		}

		#endregion

		#region ICubeInformation Members

		public CubeType CubeType
		{
			get { return _cubeType; }
		}

		public int LastUpdate
		{
			get { return _lastUpdate; }
		}

		public int BaseValueCount
		{
			get { return _baseValueCount; }
		}

		public int CalculatedValueCount
		{
			get { return _calculatedValueCount; }
		}

		public bool Visible
		{
			get { return _visible; }
		}

		#endregion

		/// <summary>
		/// Lists the type, last update and both counts; Visible is not included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( "CubeType=" );
			sb.Append( _cubeType );
			sb.Append( ", LastUpdate=" );
			sb.Append( _lastUpdate );
			sb.Append( ", BaseValueCount=" );
			sb.Append( _baseValueCount );
			sb.Append( ", CalculatedValueCount=" );
			sb.Append( _calculatedValueCount );
			return sb.ToString();
		}
	}
}
