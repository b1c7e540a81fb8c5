namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Public interface for creating store instances.
	/// </summary>
	public interface IAleaNetApiConstructor
	{
		/// <summary>
		/// Creates a new store instance.
		/// </summary>
		IStore CreateStore();

		/// <summary>
		/// Creates a new store instance for the passed client slot.
		/// </summary>
		IStore CreateStore(int clientSlot);
	}
}
