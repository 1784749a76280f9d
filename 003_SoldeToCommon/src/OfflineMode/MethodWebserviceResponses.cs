/*
 * Groups cached webservice responses under one method name, starting with an empty list so callers
 * can add at once.
 */
using System.Collections.Generic;

namespace SoldeTo.Common.OfflineMode
{
	public class MethodWebserviceResponses
	{
		public string MethodName { get; set; }
		public List<WebserviceResponse> Responses { get; set; }

		public MethodWebserviceResponses(string methodName)
		{
			MethodName = methodName;
			Responses = new List<WebserviceResponse>();
		}
	}
}
