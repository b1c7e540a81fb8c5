namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.NetAPI.Framework;
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Operators used in data area.
	/// </summary>
	public enum DataAreaOperator { None = 0, Equal, GreaterOrEqual, Greater, LessOrEqual, Less, NotEqual, Like}

	
	/// <summary>
	/// Public interface of Alea.DataArea.
	/// </summary>
	public interface IDataArea : IObjectBase, IDisposable, IEnumerable<ICell>
	{
		/// <summary>
		/// Activates the data area.
		/// </summary>
		void Activate();

		/// <summary>
		/// Deactivates the data area.
		/// </summary>
		void Deactivate();

		/// <summary>
		/// Deletes all cell values addressed by the data area from its connected cube.
		/// </summary>
		void DeleteValues();

		/// <summary>
		/// Puts the passed value to all data cells in the current data area. Cube automatically consolidates the cell value change.
		/// </summary>
		/// <param name="value">Values that will be put to the data cell.</param>
		void SetValues(double value);


		/// <summary>
		/// Puts the passed value to all data cells in the current data area. Cube automatically consolidates the cell value change.
		/// </summary>
		/// <param name="value">Values that will be put to the data cell.</param>
		void SetValues(string value);

		/// <summary>
		/// Reads cell data from the data area in the Alea.Cube.
		/// </summary>
		ICell ReadData();

		/// <summary>
		/// Gets data of current cell.
		/// </summary>
		ICell CurrentData { get;}

		/// <summary>
		/// Parameter of data area.
		/// </summary>
		IDataAreaParameters Parameters { get; }

		/// <summary>
		/// Gets element area by index.
		/// </summary>
		IElementsArea this[int index]{get;}

		/// <summary>
		/// Gets element area by name.
		/// </summary>
		IElementsArea this[string name]{get;}

		/// <summary>
		/// Gets the number of coordinates of the current data area.
		/// </summary>
		int CoordinatesCount { get;}
		/// <summary>
		/// Gets the collection of element areas of the current data area.
		/// </summary>
		[ComVisible(false)]
		IEnumerable<IElementsArea> Coordinates {get;}

		/// <summary>
		/// Tell us if the data area is disposed or not.
		/// If it's true we can't use any function until the creation of a new data area
		/// </summary>
		bool IsDisposed {get;}
		/// <summary>
		/// If it's true data area is activated
		/// </summary>
		bool IsActivated { get;}
		/// <summary>
		/// Reference for corresponding cube.
		/// </summary>
		ICube Cube { get;}

		///<summary>
		/// Create a hash value for the current DataArea.
		/// If true the element names are included in the make of the hash key.
		/// </summary>
		string CalculateHash(bool includeElementNames, string hashKey);
	}

	/// <summary>
	/// Public interface of the parameter of data areas.
	/// </summary>
	public interface IDataAreaParameters : IObjectBase
	{
		/// <summary>
		/// Gets or sets the first operator of the data area.
		/// </summary>
		DataAreaOperator FirstOperator {get;set;}

		/// <summary>
		/// Gets or sets the second operator of the data area.
		/// </summary>
		DataAreaOperator SecondOperator {get;set;}

		/// <summary>
		/// Gets or sets the first value of the data area.
		/// </summary>
		double FirstValue {get;set;}

		/// <summary>
		/// Gets or sets the second value of the data area.
		/// </summary>
		double SecondValue {get;set;}

		/// <summary>
		/// Gets or sets the suppress flag for NULL values.
		/// </summary>
		bool SuppressNullValue {get;set;}

		/// <summary>
		/// Gets or sets the suppress flag for consolidated elements
		/// </summary>
		bool SuppressConsolidated {get;set;}
		
		/// <summary>
		/// Gets or sets the flag False if consolidated values are requested.
		/// </summary>
		bool BaseValuesOnly {get;set;}
	}
}
