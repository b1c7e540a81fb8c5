namespace Torvodex.Alea.NetAPI
{
	#region Usings
	
	using System;
	using Torvodex.Alea.NetAPI.Framework;
	#endregion

	/// <summary>
	/// Type of coordinate description
	/// </summary>
	public enum CoordinateDescriptionType { Missing, Column, DefaultValue }

	/// <summary>
	/// Public interface of alea data import export coordinate (column) descriptions.
	/// </summary>
	public interface ICoordinateDescription: IObjectBase
	{
		/// <summary>
		/// Gets or sets an index of a column.
		/// </summary>
		int Column { get; set;}
		/// <summary>
		/// Gets or sets a default element name.
		/// </summary>
		string DefaultValue { get; set;}
		/// <summary>
		/// Resets all settings.
		/// </summary>
		void Clear();
		/// <summary>
		/// Gets a <see cref="Torvodex.Alea.NetAPI.CoordinateDescriptionType">coordinate description type</see> describing the source of element names during import.
		/// </summary>
		CoordinateDescriptionType Type { get;}
	}
}
