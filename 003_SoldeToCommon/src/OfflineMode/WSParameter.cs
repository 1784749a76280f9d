/*
 * Key/value pairs sent as query parameters or, through WsHeader, as request headers;
 * OptionalIfOffline marks parameters left out of the cache key.
 */
namespace SoldeTo.Common.OfflineMode
{
	public class WSParameter
	{
		public string Key { get; set; }
		public string Value { get; set; }

		public bool OptionalIfOffline { get; set; }

		public WSParameter(string key, string value)
		{
			this.Key = key;
			this.Value = value;
		}
	}

	public class WsHeader : WSParameter
	{
		public WsHeader(string key, string value) : base(key, value) {}
	}
}
