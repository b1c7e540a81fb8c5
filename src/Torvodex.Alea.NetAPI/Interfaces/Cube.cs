namespace Torvodex.Alea.NetAPI
{
	#region Usings
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using Torvodex.Alea.NetAPI.Framework;
	using System.Collections.Specialized;
	using System.Globalization;

	#endregion

	/// <summary>
	/// Different types of cubes in Alea.
	/// </summary>
	public enum CubeType { Unknown = 0, System = 1, User = 2, CubeAccessControl = 3, DimensionAccessControl = 4};

	/// <summary>
	/// Public interface for cubes.
	/// </summary>
	public interface ICube: IAleaCollectionMember, IObjectBase
	{
		/// <summary>
		/// Saves all cell changes that were made to the cube. 
		/// </summary>
		void Save();

		/// <summary>
		/// Reloads all cell values made to the cube.
		/// </summary>
		[Obsolete("Function is obsolete.")]
		void Refresh();

		/// <summary>
		/// Removes all cell values (base-values and consolidated values) and
		/// cell notes in the cube.
		/// </summary>
		void Clear();

		/// <summary>
		/// Exports all cell values in the cube to a csv-file.
		/// </summary>
		void Export(string exportFile, char delimiter, char decimalSeparator);

		/// <summary>
		/// Exports all cell values in the cube to a csv-file.
		/// </summary>
		void Export(string exportFile);

		/// <summary>
		/// Exports all cell values in the cube to a csv-file.
		/// </summary>
		void Export(string exportFile, char delimiter);

		/// <summary>
		/// Exports all cell values in the cube to a csv-file.
		/// </summary>
		void Export(string exportFile, char delimiter, CultureInfo culture); 

		/// <summary>
		/// Imports cell values from a csv-file to the cube.
		/// </summary>
		bool Import(string importFile, string errorFile, ArrayList fields);

		/// <summary>
		/// Imports cell values from a csv-file to the cube.
		/// </summary>
		bool Import(string importFile, string errorFile, char delimiter, ArrayList fields);

		/// <summary>
		/// Imports cell values from a csv-file to the cube.
		/// </summary>
		bool Import(string importFile, string errorFile);

		/// <summary>
		/// Imports cell values from a csv-file to the cube.
		/// </summary>
		bool Import(string importFile,string errorFile, char delimiter);

		/// <summary>
		/// Gets the content of a cell specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		object GetCellValue(StringCollection elements);
		/// <summary>
		/// Gets the value of a cell specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		[ComVisible(false)]
		object GetCellValue(ICollection<string> elements);
		/// <summary>
		/// Gets the value of a cell specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		[ComVisible(false)]
		object GetCellValue(ICollection<IElement> elements);
		/// <summary>
		/// Gets the value of a cell specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		object GetCellValue(params string[] elements);

		/// <summary>
		/// Creates a cell instance of a specified cell in the cube.
		/// </summary>
		ICell CreateCell(StringCollection elements);
		/// <summary>
		/// Creates a cell instance of a specified cell in the cube.
		/// </summary>
		[ComVisible(false)]
		ICell CreateCell(ICollection<string> elements);
		/// <summary>
		/// Creates a cell instance of a specified cell in the cube.
		/// </summary>
		[ComVisible(false)]
		ICell CreateCell(ICollection<IElement> elements);
		/// <summary>
		/// Creates a cell instance of a specified cell in the cube.
		/// </summary>
		ICell CreateCell(params string[] elements);

		/// <summary>
		/// Gets the content of a cell note specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		string GetCellNote(StringCollection elements);
		
		/// <summary>
		/// Gets the content of a cell note specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		[ComVisible(false)]
		string GetCellNote(ICollection<string> elements);
		/// <summary>
		/// Gets the content of a cell note specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		[ComVisible(false)]
		string GetCellNote(ICollection<IElement> elements);
		/// <summary>
		/// Gets the content of a cell note specified by the coordinates. This method creates a clone of every cell so it should be avoided in performance critical projects.
		/// </summary>
		string GetCellNote(params string[] elements);

		/// <summary>
		/// Puts a value to a cell specified by the coordinates.
		/// </summary>
		void PutCellValue(object value, StringCollection elements);
		/// <summary>
		/// Puts a value to a cell specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void PutCellValue(object value, ICollection<string> elements);
		/// <summary>
		/// Puts a value to a cell specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void PutCellValue(object value, ICollection<IElement> elements);
		/// <summary>
		/// Puts a value to a cell specified by the coordinates.
		/// </summary>
		void PutCellValue(object value, params string[] elements);

		/// <summary>
		/// Puts a value to a cell note specified by the coordinates.
		/// </summary>
		void PutCellNote(string note, StringCollection elements);
		/// <summary>
		/// Puts a value to a cell note specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void PutCellNote(string note, ICollection<string> elements);
		/// <summary>
		/// Puts a value to a cell note specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void PutCellNote(string note, ICollection<IElement> elements);
		/// <summary>
		/// Puts a value to a cell note specified by the coordinates.
		/// </summary>
		void PutCellNote(string note, params string[] elements);

		/// <summary>
		/// Deletes the value of a cell specified by the coordinates.
		/// </summary>
		void DeleteCellValue(StringCollection elements);
		
		/// <summary>
		/// Deletes the value of a cell specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void DeleteCellValue(ICollection<string> elements);
		/// <summary>
		/// Deletes the value of a cell specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void DeleteCellValue(ICollection<IElement> elements);
		/// <summary>
		/// Deletes the value of a cell specified by the coordinates.
		/// </summary>
		void DeleteCellValue(params string[] elements);

		/// <summary>
		/// Deletes the value of a cell note specified by the coordinates.
		/// </summary>
		void DeleteCellNote(StringCollection elements);
		/// <summary>
		/// Deletes the value of a cell note specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void DeleteCellNote(ICollection<string> elements);
		/// <summary>
		/// Deletes the value of a cell note specified by the coordinates.
		/// </summary>
		[ComVisible(false)]
		void DeleteCellNote(ICollection<IElement> elements);
		/// <summary>
		/// Deletes the value of a cell note specified by the coordinates.
		/// </summary>
		void DeleteCellNote(params string[] elements);
        
		/// <summary>
		/// Gets meta information of the cube.
		/// </summary>
		ICubeInformation CubeInformation{get;}

		/// <summary>
		/// Gets the server that contains the cube.
		/// </summary>
		IServer Server{get;}

		/// <summary>
		/// Gets the store that contains the cube.
		/// </summary>
		IStore Store{get;}

		/// <summary>
		/// Gets the dimensions attached to the cube.
		/// </summary>
		IDimensions Dimensions{get;}

		/// <summary>
		/// Creates a instance of a Alea.DataArea.
		/// Returns DataArea.
		/// </summary>
		IDataArea CreateDataArea(StringCollection[] dimensionElements);
		
		/// <summary>
		/// Creates a instance of a Alea.DataArea.
		/// Returns DataArea.
		/// </summary>
		IDataArea CreateDataArea(params string[] dimensionElements);
		
		/// <summary>
		/// Creates a instance of a Alea.DataArea.
		/// Returns DataArea.
		/// </summary>
		IDataArea CreateDataArea();


		/// <summary>
		/// Creates an instance of a Alea.DataImportExport.
		/// Returns DataImportExport.
		/// </summary>
		IDataImportExport CreateDataImportExport();
		/// <summary>
		/// Creates an instance of a Alea.DataImportExport.
		/// Returns DataImportExport.
		/// </summary>
		IDataImportExport CreateDataImportExport(params string[] fieldsDescription);
		/// <summary>
		/// Creates an instance of a Alea.DataImportExport.
		/// Returns DataImportExport.
		/// </summary>
		IDataImportExport CreateDataImportExport(char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData);
		/// <summary>
		/// Creates an instance of a Alea.DataImportExport.
		/// Returns DataImportExport.
		/// </summary>
		IDataImportExport CreateDataImportExport(char delimiter, CultureInfo cultureInfo, bool useOldFormat, bool useMetaData, params string[] fieldsDescription);
	}

	#region Meta information of the cube

	/// <summary>
	/// Public interface of the most meta information of the cube.
	/// </summary>
	public interface ICubeInformation : IObjectBase
	{
		/// <summary>
		/// Gets the type of the cube.
		/// </summary>
		CubeType CubeType {get;}

		/// <summary>
		/// Gets the last update count of the cube.
		/// </summary>
		int LastUpdate {get;}

		/// <summary>
		/// Gets the number of base values in the cube.
		/// </summary>
		int BaseValueCount{get;}

		/// <summary>
		/// Gets the number of calculated values in the cube.
		/// </summary>
		int CalculatedValueCount {get;}

		/// <summary>
		///Returns a summary of cube information. 
		/// </summary>
		/// <returns>Current cube informations as string.</returns>
		string ToString();
	}

	/// <summary>
	/// Extended public interface of the most meta information of the cube.
	/// </summary>
	public interface ICubeInformation2 : ICubeInformation
	{
		/// <summary>
		/// Gets the visible flag of the cube.
		/// </summary>
		bool Visible { get;}
	}
	#endregion
}
