namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using System;
	using System.Runtime.InteropServices;
	using Torvodex.Alea.NetAPI.Framework;
	#endregion

	/// <summary>
	/// Type of cell value.
	/// </summary>
	public enum CellValueType { Null = 0, Number, Text }

	/// <summary>
	/// Public interface for cells.
	/// </summary>
	public interface ICell: IObjectBase, System.ICloneable
	{
		/// <summary>
		/// Gets or sets the value of an element in the cell coordinates, specified by coordinate index.
		/// </summary>
		string this[int index] {set;get;}

		/// <summary>
		/// Gets or sets the value of an element in the cell coordinates, specified by dimension name.
		/// </summary>
		string this[string name] {set;get;}

		/// <summary>
		/// Gets the cube that contains the cell.
		/// </summary>
		ICube Cube {get;}

		/// <summary>
		/// Indicates if the cell type is read-only.
		/// </summary>
		bool IsReadOnly {get;}

		/// <summary>
		/// Gets whether the cell value is a string.
		/// </summary>
		bool IsTextCell {get;}

		/// <summary>
		/// Gets or sets the value of the cell. The passed value must be a string or a convertible type.
		/// </summary>
		Object Value {set;get;}

		/// <summary>
		/// Gets or sets the note of the cell.
		/// </summary>
		string Note {set;get;}

		/// <summary>
		/// Deletes the cell value.
		/// </summary>
		void DeleteValue();

		/// <summary>
		/// Deletes the cell note.
		/// </summary>
		void DeleteNote();

		/// <summary>
		/// Gets a string representation of the cell value. If the cell has no value, an empty string is returned.
		/// </summary>
		string ToString();

		/// <summary>
		/// Gets a string representation of the cell value. If the cell has no value, <b>null</b> is returned.
		/// </summary>
		string ToStringNull();

		/// <summary>
		/// Converts the cell value to a double. If the cell has no value, NAN (Not A Number) is returned.
		/// </summary>
		double ToDouble();

		/// <summary>
		/// Converts the cell value to a double. If the cell has no value, <b>null</b> is returned.
		/// </summary>
		[ComVisible(false)]
		double? ToDoubleNullable();

		/// <summary>
		/// Resets the cell to reload the cell value from the server.
		/// </summary>
		bool Invalid {get;set;}

		/// <summary>
		/// Re-reads the cell value from the server. Sets the <see cref="Invalid"/> property to true again after reading.
		/// </summary>
		Object ReadValue();

		/// <summary>
		/// Re-reads the cell note from the server. Sets the <see cref="Invalid"/> property to true again after reading.
		/// </summary>
		string ReadNote();

		/// <summary>
		/// Gets or sets the ReadOnly mode of the Cell.
		/// If ReadOnly is true, write cell- and note-value operations are suppressed on the attached cube.
		/// </summary>
		bool ReadOnly {get;set;}

		/// <summary>
		/// Gets the <see cref="Torvodex.Alea.NetAPI.CellValueType">value type</see> of the cell value.
		/// </summary>
		CellValueType ValueType {get;}

		/// <summary>
		/// Gets the coordinate count of the loaded cell.
		/// </summary>
		int CoordinatesCount {get;}

		/// <summary>
		/// Gets the coordinates of the cell.
		/// </summary>
		[ComVisible(false)]
		System.Collections.Generic.IEnumerable<string> Coordinates {get;}
	}

}
