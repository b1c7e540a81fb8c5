namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using System.IO;
	using System.Globalization;
	using System;
	using System.Runtime.InteropServices;
	using Torvodex.Alea.NetAPI.Framework;
	using System.Collections.Generic;
	#endregion

	/// <summary>
	/// Alea data export import interface.
	/// </summary>
	public interface IDataImportExport : IObjectBase
	{	
		/// <summary>
		/// Gets or sets the delimiter to be used for data import export.
		/// </summary>
		char Delimiter{get;set;}

		/// <summary>
		/// Gets or sets the flag which tells the engine to export
		/// element and text values with quotes
		/// </summary>
		bool QuoteValues{get;set;}

		/// <summary>
		/// Gets or sets the culture of export. Numbers will be formatted using this culture.
		/// </summary>
		CultureInfo CultureInfo{get;set;}

		/// <summary>
		/// Gets or sets the flag that allows the escaping of quotes within text strings
		/// </summary>
		bool UseEscapeSequences{get;set;}
		/// <summary>
		/// Gets or sets the character to use to escape quotes within text strings
		/// </summary>
		char EscapeCharacter{get;set;}
		/// <summary>
		/// Gets or sets the switch that enables or disables the use of MetaData comments
		/// in import/export file without bothering that a HeaderSection is present
		/// </summary>
		bool UseMetaData{get;set;}

		/// <summary>
		/// Sets the columns (dimension, value or note) that will be imported or exported.
		/// </summary>
		/// <param name="fieldsDescription">A string containing column description tokens without delimiters.<br>Tokens can be (a) [dimension:param1,param2,...] a dimension element (b) [value] cell value (c) [note] cell note (d) [!] ignore column. <br>Example: "[dimension:attr1]Text[!][dimension:attr2,attr3][value]" exports the first attribute value for the column dimensions taken from whole dimension, the next column ist just a comma, the third column contains the first and second elements of the third dimension as cell values and the fourth column contains a cell value or error number.</param>
		void SetColumns(params string[] fieldsDescription);
		
		/// <summary>
		/// Use this method to describe columns needed for importing from CSV and/or to
		/// export a given coordinate to a specific element of the given dimension (Type ELEMENT_BYNAME).
		/// </summary>
		/// <param name="elements">Collection of elements to be assinged to imported values for the dimensions aligned to the columns of the the import file.</param>
		void SetDefaultElements(params string[] elements);

		/// <summary>
		/// Gets the coordinate description by index.
		/// </summary>
		ICoordinateDescription this[int index]{get;}

		/// <summary>
		/// Gets the coordinate description by name.
		/// </summary>
		ICoordinateDescription this[string name]{get;}

		/// <summary>
		/// Gets the number of coordinate descriptions.
		/// </summary>
		int CoordinatesCount { get;}

		/// <summary>
		/// Gets the coordinate descriptions.
		/// </summary>
		[ComVisible(false)]
		IEnumerable<ICoordinateDescription> Coordinates {get;}

		/// <summary>
		/// Gets the value coordinate description.
		/// </summary>
		ICoordinateDescription ValueDescription {get;}

		/// <summary>
		/// Gets the note coordinate description.
		/// </summary>
		ICoordinateDescription NoteDescription {get;}
		
		/// <summary>
		/// Gets the Cube the instance of DataImportExport is instantiated for.
		/// </summary>
		ICube Cube {get;}

		/// <summary>
		/// Tell if the import export definitions are valid by check if
		/// a dimension only definition and only one value and one note definition exists.
		/// </summary>
		bool Valid { get;}


		/// <summary>
		/// Imports values from a reader and puts it into the cube.
		/// </summary>
		bool Import(TextReader source, TextWriter errorLog);
		/// <summary>
		/// Imports values from a reader and puts it into the cube.
		/// </summary>
		bool Import(TextReader source);

		/// <summary>
		/// Exports all values to the specified writer.
		/// </summary>
		void Export(TextWriter destination);

		/// <summary>
		/// Needed for backwards compatibility with old format in alea torvodex
		/// </summary>
		void SqueezeColumns();
	}
}
