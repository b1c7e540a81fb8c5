namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Public interface for exceptions raised by the Alea automation objects.
	/// </summary>
	public interface IAleaException
	{
		/// <summary>
		/// Gets the Alea error code.
		/// </summary>
		int AleaErrorCode {get;}

		/// <summary>
		/// Gets the error message.
		/// </summary>
		string Message {get;}
	}
}
