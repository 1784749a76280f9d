using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Windows.ParagraphNumbering.Repositories.Interfaces;
using System.Collections.Generic;

namespace SoldeTo.Windows.ParagraphNumbering.Repositories
{
    /// <summary>
    /// The numbering schemes kept on the add-in's web API, each in the JSON form the ribbon's
    /// export writes: the user's own (personal, synced) schemes and the firm's list.
    /// </summary>
    internal class ParagraphNumberingSchemeRepository : IParagraphNumberingSchemeRepository
    {
        public const string PERSONAL_SCHEMES_METHOD = "GetParagraphNumberingSchemes";
        public const string FIRM_SCHEMES_METHOD = "GetFirmParagraphNumberingSchemes";
        public const string STORE_SCHEME_METHOD = "UploadParagraphNumberingScheme";

        public List<ParagraphNumberingScheme> RetrieveAll()
        {
            return Retrieve(PERSONAL_SCHEMES_METHOD);
        }

        public List<ParagraphNumberingScheme> RetrieveAllFirm()
        {
            return Retrieve(FIRM_SCHEMES_METHOD);
        }

        public bool Store(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            string json = JsonConvert.SerializeObject(paragraphNumberingScheme, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
            var call = new WebserviceCall(STORE_SCHEME_METHOD, Parameters(new WSParameter("scheme", json)));
            call.ExecuteOnlineOnly(useApiResponse: true);
            return call.Response?.ContentAsApiResponseDTO?.StatusCode == 200;
        }

        /// <summary>
        /// Reads the schemes the web API (or its offline copy) answers; none when it has no answer.
        /// </summary>
        private static List<ParagraphNumberingScheme> Retrieve(string methodName)
        {
            var call = new WebserviceCall(methodName, Parameters());
            call.Execute(useApiResponse: true);
            var response = call.Response?.ContentAsApiResponseDTO;
            if (response == null || response.StatusCode != 200 || response.Data == null)
                return new List<ParagraphNumberingScheme>();

            return ParseSchemes(response.Data is string text ? JToken.Parse(text) : JToken.FromObject(response.Data));
        }

        /// <summary>
        /// Schemes from a JSON array of exported schemes (or one exported scheme).
        /// </summary>
        public static List<ParagraphNumberingScheme> ParseSchemes(JToken json)
        {
            if (json is JArray array)
                return array.ToObject<List<ParagraphNumberingScheme>>();
            return new List<ParagraphNumberingScheme> { json.ToObject<ParagraphNumberingScheme>() };
        }

        private static List<WSParameter> Parameters(params WSParameter[] parameters)
        {
            var list = new List<WSParameter> { new WSParameter("authKey", AdminPanelWebApi.GetAuthKey()) };
            list.AddRange(parameters);
            return list;
        }
    }
}
