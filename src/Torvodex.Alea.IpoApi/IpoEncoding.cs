namespace Torvodex.Alea.IpoApi
{
	/// <summary>
	/// Text encodings used by the ipo api.
	/// </summary>
	enum IpoEncoding { Ansi = 0, Utf16 = 1, Utf8 = 2 }
}
