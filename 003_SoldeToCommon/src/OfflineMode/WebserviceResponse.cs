/*
 * Represents one webservice result as kept in the offline cache: method name, parameters and
 * content, which may be a string, base64 text or an ApiResponseDTO. Helper accessors convert
 * Content on demand, and SameParameters decides whether a cached entry matches a call.
 */
namespace SoldeTo.Common.OfflineMode
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using System.Runtime.Serialization;

	using Newtonsoft.Json;

	public class WebserviceResponse
	{
		public string MethodName { get; set; }
		public List<WSParameter> Parameters { get; set; }

		[IgnoreDataMember]
		[JsonIgnore]
		public ApiResponseDTO ContentAsApiResponseDTO
		{
			get
			{
				// Content must not be null. The result is null when Content is neither a DTO nor
				// JSON that deserializes to one.
				if (Content is ApiResponseDTO)
				{
					return Content as ApiResponseDTO;
				}
				else
				{
					string str = Content.ToString();
					try
					{
						return JsonConvert.DeserializeObject<ApiResponseDTO>(str);
					}
					catch (Exception)
					{
						// do nothing
					}
				}

				return null;
			}
		}

		public object Content { get; set; }

		[IgnoreDataMember]
		[JsonIgnore]
		public byte[] RawBytes
		{
			get
			{
				// Base64 strings decode back to bytes, matching how Execute stores byte downloads;
				// invalid base64 yields null.
				if (Content is byte[])
				{
					return Content as byte[];
				}
				else if (Content is string)
				{
					try
					{
						return Convert.FromBase64String(Content.ToString());
					}
					catch { }
				}

				return null;
			}
		}

		[IgnoreDataMember]
		[JsonIgnore]
		public HttpStatusCode StatusCode { get; private set; } = (HttpStatusCode)(-1);

		public WebserviceResponse(string methodName, List<WSParameter> parameters, object content, HttpStatusCode statusCode)
		{
			this.MethodName = methodName;
			this.Parameters = parameters;
			this.Content = content;
			this.StatusCode = statusCode;
		}

		public ApiResponseDTO<T> GetContentAsApiResponseDTO<T>()
		{
			string str = null;

			// A stored DTO is round-tripped through JSON to get the typed form; invalid JSON
			// yields null.
			if (Content is ApiResponseDTO)
			{
				str = JsonConvert.SerializeObject(Content as ApiResponseDTO);
			}
			else
			{
				str = Content.ToString();
			}

			try
			{
				return JsonConvert.DeserializeObject<ApiResponseDTO<T>>(str);
			}
			catch (Exception)
			{
				// do nothing
			}

			return null;
		}

		public bool HasSameParameters(List<WSParameter> parametersToCompare)
		{
			return SameParameters(this.Parameters, parametersToCompare);
		}

		/// <summary>
		/// Order-insensitive match: the counts must be equal and every compared key must be present
		/// with the same value. Two nulls match, but one null does not. For example, [a=1,b=2]
		/// matches [b=2,a=1] but not [a=1,b=3].
		/// </summary>
		public static bool SameParameters(List<WSParameter> ownParams, List<WSParameter> parametersToCompare)
		{
			if (parametersToCompare != null && ownParams != null)
			{
				if (parametersToCompare.Count != ownParams.Count)
				{
					return false;
				}

				foreach (var param in parametersToCompare)
				{
					var ownParam = ownParams.FirstOrDefault(x => x.Key == param.Key);
					if (ownParam == null || ownParam.Value != param.Value)
					{
						return false;
					}
				}
			}
			else if (parametersToCompare != null || ownParams != null)
			{
				return false;
			}

			return true;
		}
	}
}
