/*
 * Fetches four server settings strings once, in the constructor, and exposes them read-only. The
 * values come back through ref parameters of a single call keyed by the store's client slot and
 * the server/database name, and ToString joins them into one "Name=value" line.
 */
using System;
using System.Text;

using Torvodex.Alea.NetAPI.Flat;
using Torvodex.Alea.IpoApi;
using Torvodex.Alea.ServerApi;
	
namespace Torvodex.Alea.NetAPI
{
	internal class ServerCosInformation : ObjectBase, IServerCosInformation
	{
		#region Member variables
		string _cryptedConnectionString;
		string _providerType;

		string _project;

		string _apm;
		#endregion

		#region Properties
		public string CryptedConnectionString
		{
			get
			{
				return _cryptedConnectionString;
			}
		}

		public string ProviderType
		{
			get
			{
				return _providerType;
			}
		}


		public string Project
		{
			get
			{
				return _project;
			}
		}

		public string Apm
		{
			get
			{
				return _apm;
			}
		}
		#endregion

		#region Constructor
		public ServerCosInformation(Server server)
		{
			// All four fields are filled by this one call; nothing reads them again later, so a
			// changed setting needs a new instance.
			AleaApi.ServerGetCosInformation(server.Store.ClientSlot, server.ServerDatabaseName,
				ref _cryptedConnectionString, ref _providerType, ref _project, ref _apm);
		}
		#endregion

		#region System.Object-Overrides
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();
			str.Append("CryptedConnectionString= ");
			str.Append(_cryptedConnectionString);

			str.Append(", ProviderType=");
			str.Append(_providerType);

			str.Append(", Project=");
			str.Append(_project);

			str.Append(", Apm=");
			str.Append(_apm);

			return str.ToString();
		}
		#endregion
	}
}
