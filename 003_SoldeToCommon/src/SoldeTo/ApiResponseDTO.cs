using System;
using Newtonsoft.Json.Linq;

namespace SoldeTo
{
    #region ApiResponseDTO

    /// <summary>
    /// Represents the result of an API call.
    /// </summary>
    public class ApiResponseDTO
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public Object Data { get; set; }
        /// <summary>
        /// If Data is an array, set it to the first element.
        /// </summary>
        public void DeArrayData()
        {
            if (Data is JArray)
            {
                var ja = Data as JArray;
                // An empty array is left as the JArray itself, so callers can still see an array
                // after this call.
                if (ja.Count > 0) this.Data = ja[0];
            }
        }
    }

    /// <summary>
    /// The result of an API call with a typed payload.
    /// </summary>
    public class ApiResponseDTO<T>
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
    }

    #endregion
}
