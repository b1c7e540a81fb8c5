/*
 * Reads the server's version string after a GetSettings call and splits it into four integers
 * exposed as Version, Release, SubRelease and Build. A string that does not split into four
 * numeric parts makes the constructor throw, so no instance exists with partly parsed values.
 */
using System;
using System.Text;
using System.Globalization;

using Torvodex.Alea.NetAPI.Flat;
using Torvodex.Alea.IpoApi;
using Torvodex.Alea.ServerApi;

namespace Torvodex.Alea.NetAPI
{
	internal class ServerInformation : ObjectBase, IServerInformation
	{
		#region Member variables
		int _version;
		int _release;
		int _subRelease;
		int _build;
		#endregion

		#region Constructor
		public ServerInformation(Server server)
		{
			IpoEx.CallSimple(server.ServerHandle, UniFunction.GetSettings);

			string version = Ipo.GetVersion(server.ServerHandle);
			string[] versionSplitted = version.Split(new char[] { '.' }, 4);

			// Fewer than four parts, for example "7.2", are rejected here before any parsing.
			if (versionSplitted.Length != 4)
				throw new AleaException("Internal Error");

			try
			{
				_version = int.Parse(versionSplitted[0], CultureInfo.InvariantCulture);
				_release = int.Parse(versionSplitted[1], CultureInfo.InvariantCulture);
				_subRelease = int.Parse(versionSplitted[2], CultureInfo.InvariantCulture);
				_build = int.Parse(versionSplitted[3], CultureInfo.InvariantCulture);
			}
			catch (FormatException e)
			{
				// The FormatException is kept as the inner exception so the bad part can still be
				// traced.
				throw new AleaException("Internal Error", e);
			}
		}
		#endregion

		#region Properties
		public int Version
		{
			get
			{
				return _version;
			}
		}

		public int Release
		{
			get
			{
				return _release;
			}
		}

		public int SubRelease
		{
			get
			{
				return _subRelease;
			}
		}

		public int Build
		{
			get
			{
				return _build;
			}
		}

		public int CurrentlyAttachedUsers
		{
			get
			{
				return 0;
			}
		}

		public int UserCount
		{
			get
			{
				return 0;
			}
		}

		public int GroupCount
		{
			get
			{
				return 0;
			}
		}

		public ServerMode ServerMode
		{
			get
			{
				return ServerMode.Unknown;
			}
		}
		#endregion
    
		#region System.Object-Overrides
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();
			str.Append("Version=");
			str.Append(_version);
			str.Append(", Release=");
			str.Append(_release);
			str.Append(", SubRelease=");
			str.Append(_subRelease);
			str.Append(", Build=");
			str.Append(_build);

			return str.ToString();
		}
		#endregion
	}
}
