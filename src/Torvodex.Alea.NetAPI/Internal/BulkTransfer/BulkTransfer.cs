using System.Collections;

namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Base for transfers that are collected and then sent together. Each subclass decides in
	/// Commit how stopOnFirstError limits the requests it sends, and what goes into errorLog and
	/// thrownExceptions.
	/// </summary>
	internal abstract class BulkTransfer
	{
		#region Constants
		/// <summary>
		///  Amount of properties that define a BulkTransfer instance.
		/// </summary>
		internal const int BulkTransferTypeCount = 1;
		#endregion
    
		#region Constructor
		/// <summary>
		///  Constructs a new BulkTransfer instance.
		/// </summary>
		protected BulkTransfer()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Commits the bulk transfer.
		/// </summary>
		/// <param name="stopOnFirstError">This parameter determines what happens when an error occures while performing the request. 
		/// If false, all possible transfer requests are performed.
		/// If true, only requests until the the occurance of an error are performed.
		/// In either case, a log is return - describing the error</param>
		/// <param name="errorLog">Contains a message whenever an error occurs - empty when no error occurs</param>
		/// <param name="thrownExceptions">Contains a list of all thrown exceptions</param>
		public abstract void Commit(bool stopOnFirstError, out string errorLog, out ArrayList thrownExceptions);	
		#endregion
	}
}
