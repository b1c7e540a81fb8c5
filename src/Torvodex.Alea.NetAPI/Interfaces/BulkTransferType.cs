namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Type of bulk transfer.
	/// </summary>
	public enum BulkTransferType { PutCellValue = 0 }
}
