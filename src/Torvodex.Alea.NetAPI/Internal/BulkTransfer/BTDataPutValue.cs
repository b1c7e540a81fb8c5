using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Torvodex.Alea.NetAPI
{
	/// <summary>
	/// Bulk transfer of cell values: holds one request per server and cube until it is committed.
	/// </summary>
	internal class BTDataPutValue : BulkTransfer
	{
		#region Fields
		private readonly List<BTDataPutValueRequest> _requests = new List<BTDataPutValueRequest>();
		#endregion

		#region Methods
		/// <summary>
		/// Gets the open request for the server and cube; a new one when there is none or it is full.
		/// </summary>
		public BTDataPutValueRequest FindOrCreateReq(Server server, string table)
		{
			foreach (BTDataPutValueRequest request in _requests)
			{
				// A request at or past MaxTotalSize is passed over, so one cube's values can
				// spread over several requests. The size is checked before a line is added, so a
				// request can exceed the limit by its last line.
				if (request.Compare(server, table) && request.TotalSize < BTDataPutValueRequest.MaxTotalSize)
				{
					return request;
				}
			}

			BTDataPutValueRequest newRequest = new BTDataPutValueRequest(server, table);
			_requests.Add(newRequest);
			return newRequest;
		}

		/// <summary>
		/// Requests are committed in the order they were added. With stopOnFirstError, a non-empty
		/// log counts as a failure. Exceptions are collected, not thrown.
		/// </summary>
		public override void Commit(bool stopOnFirstError, out string errorLog, out ArrayList thrownExceptions)
		{
			StringBuilder log = new StringBuilder();
			thrownExceptions = new ArrayList();

			foreach (BTDataPutValueRequest request in _requests)
			{
				try
				{
					string requestLog;
					request.Commit(stopOnFirstError, out requestLog);
					log.Append(requestLog);
					if (stopOnFirstError && !string.IsNullOrEmpty(requestLog))
					{
						break;
					}
				}
				catch (Exception e)
				{
					thrownExceptions.Add(e);
					if (stopOnFirstError)
					{
						break;
					}
				}
			}

			// All requests are cleared, including any not sent after an early stop.
			_requests.Clear();
			errorLog = log.ToString();
		}
		#endregion
	}
}
