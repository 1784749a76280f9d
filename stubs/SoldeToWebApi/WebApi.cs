// Stands in for the add-in's web API controller (api/WebApi/{method}): the calls the add-in makes,
// answered from the Store. JSON answers are wrapped as {StatusCode, Message, Data}; downloads are
// raw bytes. It also stands for the licence server: every licence key and sign-in is refused.
using System;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace SoldeToWebApi
{
    public class WebApi
    {
        readonly Store store;

        public WebApi(Store store)
        {
            this.store = store;
        }

        static Reply Ok(object data) => new Reply(200, new JObject { ["StatusCode"] = 200, ["Message"] = "OK", ["Data"] = data == null ? JValue.CreateNull() : JToken.FromObject(data) });
        /// <summary>A refusal answers HTTP 403; other failures answer HTTP 200 with the status in the body.</summary>
        static Reply Fail(int status, string message) => new Reply(status == 403 ? 403 : 200, new JObject { ["StatusCode"] = status, ["Message"] = message, ["Data"] = JValue.CreateNull() });
        /// <summary>A download that has nothing to send answers HTTP 404 with no bytes.</summary>
        static Reply NoFile() => new Reply(404, "");
        static Reply Found(JToken item, string what) => item == null ? Fail(404, what + " not found") : Ok(item);

        static int? Int(NameValueCollection q, string key) => int.TryParse(q[key], out int v) ? v : (int?)null;

        static bool Matches(JToken item, string field, int? wanted) => wanted == null || item[field] == null || item[field].Type == JTokenType.Null || (int)item[field] == wanted;

        public Reply Call(string method, NameValueCollection q, byte[] body)
        {
            JObject users = store.Object("users");
            switch (method)
            {
                // Licence server: no licence key or auth key is ever accepted.
                case "Login":
                case "GetAuthKey":
                case "AssureLogin":
                case "GetIsValidAuthKey":
                case "GetIsValidAuthKeyWithTest":
                    return Fail(403, "licence refused");
                case "TestConnection":
                    return Ok(true);

                case "DownloadTranslations":
                    return Ok(store.Object("translations"));

                // Authors and the user's own choices.
                case "GetAuthors":
                    return Ok(store.List("authors").OfType<JObject>().Select(a => new JObject
                    {
                        ["Id"] = a["Id"], ["FirstName"] = a["FirstName"], ["LastName"] = a["LastName"], ["JobTitle"] = a["JobTitle"],
                        ["FullName"] = FullName(a), ["DisplayName"] = FullName(a), ["IsFavorite"] = Favourite((int)a["Id"]) != null
                    }));
                case "GetAuthor":
                    return Found(store.Find("authors", Int(q, "authorId") ?? -1), "author");
                case "GetCurrentAuthor":
                    return Ok(store.Find("authors", (int?)users["CurrentAuthorId"] ?? -1) ?? new JObject());
                case "GetSetCurrentAuthorId":
                    if (q["authorId"] != null) users["CurrentAuthorId"] = Int(q, "authorId") ?? 0;
                    return Ok((int?)users["CurrentAuthorId"] ?? 0);
                case "GetCurrentAssistantId":
                    return Ok((int?)users["CurrentAssistantId"] ?? 0);
                case "GetSetCurrentAssistantId":
                    if (q["assistantId"] != null) users["CurrentAssistantId"] = Int(q, "assistantId") ?? 0;
                    return Ok((int?)users["CurrentAssistantId"] ?? 0);
                case "GetSetIsFavorite":
                    {
                        int id = Int(q, "authorId") ?? -1;
                        if (store.Find("authors", id) == null) return Fail(404, "author not found");
                        var fav = Favourite(id);
                        bool want = string.Equals(q["IsFav"], "true", StringComparison.OrdinalIgnoreCase);
                        if (want && fav == null) store.List("favourites").Add(new JObject { ["Id"] = id });
                        if (!want && fav != null) fav.Remove();
                        return Ok(want);
                    }
                case "GetFavouriteAuthors":
                    return Ok(store.List("favourites").OfType<JObject>().Select(f =>
                    {
                        var a = store.Find("authors", (int)f["Id"]);
                        var r = (JObject)f.DeepClone();
                        r["FirstName"] = a?["FirstName"]; r["LastName"] = a?["LastName"]; r["DisplayName"] = a == null ? null : FullName(a);
                        return r;
                    }).Where(x => x["FirstName"] != null));
                case "SetFavouriteAuthorACompany":
                    return SetFavourite(q, "CurrentACompanyId", "aCompanyId");
                case "SetFavouriteAuthorOfficeLocation":
                    return SetFavourite(q, "OfficeLocationId", "locationId");
                case "SetFavouriteAuthorLanguage":
                    return SetFavourite(q, "LanguageId", "languageId");
                case "CreateAuthor":
                case "UpdateAuthor":
                    {
                        var author = JObject.Parse(Encoding.UTF8.GetString(body));
                        var old = store.Find("authors", int.TryParse((string)author["Id"], out int id) ? id : -1);
                        if (method == "UpdateAuthor" && old == null) return Fail(404, "author not found");
                        if (old != null) old.Remove(); else id = store.NextId("authors");
                        author["Id"] = id;
                        store.List("authors").Add(author);
                        return Ok(id);
                    }
                case "GetAuthorLocations":
                    {
                        var author = store.Find("authors", Int(q, "authorId") ?? -1);
                        if (author == null) return Fail(404, "author not found");
                        var ids = (author["LocationIds"] as JArray)?.Select(x => (int)x).ToList();
                        return Ok(store.List("locations").Where(l => ids != null && ids.Contains((int)l["Id"])));
                    }
                case "GetAuthorOfficeSpecificContactInformation":
                    {
                        var author = store.Find("authors", Int(q, "authorId") ?? -1);
                        if (author == null) return Fail(404, "author not found");
                        return Ok(((author["ContactInformations"] as JArray) ?? new JArray()).Where(c => Matches(c, "LocationId", Int(q, "locationId"))));
                    }
                case "GetUserLicenseCompaniesFromAuthorIds":
                    {
                        var result = new JObject();
                        foreach (var part in (q["authorIds"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            if (int.TryParse(part, out int id)) result[id.ToString()] = store.Find("authors", id)?["UserLicenseCompanyId"];
                        return Ok(result);
                    }

                // Companies, office locations, languages.
                case "GetCurrentACompany":
                    {
                        var fav = Favourite((int?)users["CurrentAuthorId"] ?? -1);
                        var company = store.Find("companies", (int?)fav?["CurrentACompanyId"] ?? -1)
                            ?? store.List("companies").OfType<JObject>().FirstOrDefault(c => (bool?)c["IsDefault"] == true);
                        return Found(company, "company");
                    }
                case "GetCurrentLocation":
                    return Found(store.Find("locations", (int?)Favourite((int?)users["CurrentAuthorId"] ?? -1)?["OfficeLocationId"] ?? -1), "location");
                case "GetCompanyLogo":
                    {
                        var logo = (string)store.Find("companies", Int(q, "id") ?? -1)?["Logo"];
                        return logo == null ? NoFile() : new Reply(200, Convert.FromBase64String(logo));
                    }
                case "GetTemplateACompany":
                    return Found(store.Find("companies", (int?)store.Find("templates", Int(q, "templateId") ?? -1)?["CompanyId"] ?? -1), "company");
                case "GetACompanies":
                    return Ok(store.List("companies").Select(c => new JObject { ["Id"] = c["Id"], ["Name"] = c["Name"], ["IsDefault"] = c["IsDefault"] ?? false }));
                case "GetACompany":
                    return Found(store.Find("companies", Int(q, "id") ?? -1), "company");
                case "GetAddress":
                    return Found(store.Find("locations", Int(q, "id") ?? -1), "location");
                case "GetAddresses":
                    return Ok(store.List("locations").Where(l => Matches(l, "Type", Int(q, "type"))));
                case "GetCompanyLocationAddressGraphic":
                    {
                        var graphic = (string)store.Find("locations", Int(q, "locationId") ?? -1)?["AddressGraphic"];
                        return graphic == null ? NoFile() : new Reply(200, Convert.FromBase64String(graphic));
                    }
                case "GetCompanyLanguages":
                    return Ok(store.List("languages").ToDictionary(l => (string)l["Id"], l => (string)l["Name"]));
                case "GetMLanguages":
                    return Ok(store.List("languages"));

                // Templates: the list, downloads and uploads.
                case "GetTemplates":
                    return Ok(store.List("templates").Where(t => Matches(t, "Type", Int(q, "type")) && Matches(t, "CompanyId", Int(q, "aCompanyId"))
                        && Matches(t, "LanguageId", Int(q, "languageId")) && Matches(t, "LocationId", Int(q, "locationId")) && Matches(t, "LetterheadType", Int(q, "letterheadType")))
                        .Select(t => new JObject { ["Id"] = t["Id"], ["Name"] = t["Name"], ["FormCollectionId"] = t["FormCollectionId"] ?? 0 }));
                case "GetAllTemplates":
                    return Ok(store.List("templates").Select(t => new JObject { ["Id"] = t["Id"], ["Name"] = t["Name"], ["Type"] = t["Type"] }));
                case "GetFavoriteTemplates":
                    {
                        var ids = store.List("favoriteTemplates").Select(x => (int)x).ToList();
                        return Ok(store.List("templates").Where(t => ids.Contains((int)t["Id"])).Select(t => new JObject { ["Id"] = t["Id"], ["Name"] = t["Name"], ["Type"] = t["Type"] }));
                    }
                case "DownloadCompanyFirmListDocument":
                    {
                        var document = (string)store.Data["firmListDocument"];
                        return document == null ? NoFile() : new Reply(200, Convert.FromBase64String(document));
                    }
                case "DownloadTemplate":
                    {
                        var t = store.Find("templates", Int(q, "templateId") ?? -1);
                        return t == null ? NoFile() : new Reply(200, Convert.FromBase64String((string)t["Content"] ?? ""));
                    }
                case "ConvertTOOOXMLAndDownloadTemplate":
                    {
                        var t = store.Find("templates", Int(q, "templateId") ?? -1);
                        return t == null ? Fail(404, "template not found") : Ok((string)t["Xml"] ?? FlatOpc(Convert.FromBase64String((string)t["Content"] ?? "")));
                    }
                case "UploadTemplate":
                    {
                        var file = MultipartFile(body, out string name);
                        if (file == null) return Fail(400, "no file");
                        var existing = store.List("templates").OfType<JObject>().FirstOrDefault(t => (string)t["Name"] == name && Matches(t, "Type", Int(q, "type")));
                        if (existing != null && q["overwrite"] != "true") return Fail(409, "template exists");
                        existing?.Remove();
                        int id = store.NextId("templates");
                        store.List("templates").Add(new JObject { ["Id"] = id, ["Name"] = name, ["Type"] = Int(q, "type"), ["LanguageId"] = Int(q, "languageId"), ["Content"] = Convert.ToBase64String(file) });
                        return Ok(id);
                    }
                case "DownloadTopDraftDateStampAsXml":
                case "DownloadLeftDraftDateStampAsXml":
                case "DownloadRightDraftDateStampAsXml":
                case "DownloadCoverPageTemplateAsXml":
                case "DownloadMultiPartyAgreementCoverPageAsXml":
                case "DownloadSigningLineTemplateAsXml":
                case "DownloadCompanyAddendaExhibitTemplateAsXml":
                case "DownloadCompanyNameTemplateAsXml":
                    {
                        var byLanguage = store.Object("documents")[method] as JObject;
                        return Found(byLanguage?[q["languageId"] ?? "0"] ?? byLanguage?["0"], "document");
                    }

                // Settings and company data.
                case "GetCompanySettings":
                    {
                        var byLanguage = store.Object("settings");
                        return Found(byLanguage[q["languageId"] ?? "0"], "settings");
                    }
                case "GetCustomSetting":
                    return Found(store.Object("customSettings")[(q["customerCode"] ?? "") + "/" + q["settingName"]], "setting");
                case "UpdateCustomSetting":
                    {
                        var settings = store.Object("customSettings");
                        string key = (q["customerCode"] ?? "") + "/" + q["settingName"];
                        if (string.Equals(q["doNotOverWrite"], "true", StringComparison.OrdinalIgnoreCase) && settings[key] != null) return Ok(settings[key]);
                        settings[key] = q["value"];
                        return Ok(q["value"]);
                    }
                case "GetHasInform":
                case "IsCurrentUserAdmin":
                    return Ok((bool?)store.Object("flags")[method] ?? false);
                case "GetAllAvailableDropdowns":
                    return Ok(store.List("dropdowns"));
                case "DownloadCompanyFirmListStructure":
                    return Ok(store.Data["firmListStructure"]);
                case "GetParagraphNumberingSchemes":
                case "GetFirmParagraphNumberingSchemes":
                    return Ok(store.List("paragraphNumberingSchemes"));
                case "DeleteParagraphNumberingScheme":
                    {
                        var scheme = store.List("paragraphNumberingSchemes").FirstOrDefault(s => (string)s["Name"] == q["name"]);
                        if (scheme == null) return Fail(404, "scheme not found");
                        scheme.Remove();
                        return Ok(true);
                    }
                case "PushMultiPrintSettingsToCompany":
                    {
                        var all = store.Object("multiPrintSettings");
                        string key = q["locationId"] ?? "0";
                        if (all[key] != null && q["overwrite"] != "true") return Fail(409, "settings exist");
                        all[key] = q["settings"];
                        return Ok(true);
                    }
                case "GetCompanyMultiPrintSettings":
                    return Found(store.Object("multiPrintSettings")[q["locationId"] ?? "0"], "settings");

                // Signing lines and help.
                case "GetSigningLinePreviews":
                    return Ok(SigningLines(q));
                case "GetSigningLineHash":
                    if (!SigningLines(q).HasValues) return Ok(null);
                    using (var sha = SHA1.Create())
                        return Ok(BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(SigningLines(q).ToString()))).Replace("-", ""));
                case "GetHelpDownloadList":
                    return Ok(store.Object("helpFiles"));
                case "DownloadHelpFile":
                    {
                        var content = (string)store.Object("helpFileContents")[q["fileName"] ?? ""];
                        return content == null ? NoFile() : new Reply(200, Convert.FromBase64String(content));
                    }
                case "GetHelpVideos":
                    return Ok(store.Object("helpVideos"));
                case "PreCache":
                    return PreCache(q);
            }
            return Fail(404, "unknown method " + method);
        }

        /// <summary>
        /// The answers of a method for every stored item, as the offline cache keeps them
        /// (MethodWebserviceResponses), keyed by the parameters the add-in sends for each.
        /// </summary>
        Reply PreCache(NameValueCollection q)
        {
            string method = q["method"];
            string authKey = q["authKey"] ?? "";
            var responses = new JArray();
            void Add(params string[] keyValues)
            {
                var query = new NameValueCollection { ["authKey"] = authKey };
                var parameters = new JArray(new JObject { ["Key"] = "authKey", ["Value"] = authKey });
                for (int i = 0; i + 1 < keyValues.Length; i += 2)
                {
                    query[keyValues[i]] = keyValues[i + 1];
                    parameters.Add(new JObject { ["Key"] = keyValues[i], ["Value"] = keyValues[i + 1] });
                }
                var reply = Call(method, query, new byte[0]);
                if (reply.Status == 200 && reply.Body is JObject body)
                    responses.Add(new JObject { ["MethodName"] = method, ["Parameters"] = parameters, ["Content"] = body.ToString(Newtonsoft.Json.Formatting.None) });
            }
            switch (method)
            {
                case "GetAuthor":
                    foreach (var a in store.List("authors")) Add("authorId", (string)a["Id"]);
                    break;
                case "GetAuthorLocations":
                    foreach (var a in store.List("authors")) Add("authorId", (string)a["Id"]);
                    break;
                case "GetAddress":
                    foreach (var l in store.List("locations")) Add("id", (string)l["Id"], "languageId", "0");
                    break;
                case "GetACompany":
                    foreach (var c in store.List("companies")) Add("id", (string)c["Id"], "languageId", "0");
                    break;
                case "GetAuthors":
                    Add("type", "0");
                    break;
                case "GetAddresses":
                    foreach (var type in store.List("locations").Select(l => (string)l["Type"]).Where(t => t != null).Distinct()) Add("type", type);
                    break;
            }
            return Ok(new JObject { ["MethodName"] = method, ["Responses"] = responses });
        }

        static string FullName(JObject a) => string.Join(" ", new[] { (string)a["FirstName"], (string)a["LastName"] }.Where(x => !string.IsNullOrEmpty(x)));

        JObject Favourite(int authorId) => store.List("favourites").OfType<JObject>().FirstOrDefault(f => (int)f["Id"] == authorId);

        Reply SetFavourite(NameValueCollection q, string field, string parameter)
        {
            var fav = Favourite(Int(q, "authorId") ?? -1);
            if (fav == null) return Fail(404, "favourite not found");
            fav[field] = Int(q, parameter);
            return Ok(true);
        }

        /// <summary>Preview images (name to base64) of the language's signing lines.</summary>
        JObject SigningLines(NameValueCollection q)
        {
            return store.Object("signingLines")[q["languageId"] ?? "0"] as JObject ?? new JObject();
        }

        /// <summary>The first file of a multipart/form-data body, and its file name.</summary>
        static byte[] MultipartFile(byte[] body, out string name)
        {
            name = null;
            string text = Encoding.GetEncoding(28591).GetString(body);
            int lineEnd = text.IndexOf("\r\n", StringComparison.Ordinal);
            if (lineEnd <= 0) return null;
            string boundary = text.Substring(0, lineEnd);
            int headersEnd = text.IndexOf("\r\n\r\n", lineEnd, StringComparison.Ordinal);
            int end = text.IndexOf("\r\n" + boundary, headersEnd + 4, StringComparison.Ordinal);
            if (headersEnd < 0 || end < 0) return null;
            var match = System.Text.RegularExpressions.Regex.Match(text.Substring(lineEnd, headersEnd - lineEnd), "filename=\"?([^\";\r\n]+)");
            name = match.Success ? Encoding.UTF8.GetString(Encoding.GetEncoding(28591).GetBytes(match.Groups[1].Value)) : "template.docx";
            return body.Skip(headersEnd + 4).Take(end - headersEnd - 4).ToArray();
        }

        /// <summary>A Word package (.docx/.dotx) as one flat-OPC XML text, the form InsertXML takes.</summary>
        static string FlatOpc(byte[] package)
        {
            XNamespace pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
            using (var zip = new ZipArchive(new MemoryStream(package)))
            {
                var types = XDocument.Load(zip.GetEntry("[Content_Types].xml").Open());
                XNamespace ct = types.Root.Name.Namespace;
                var root = new XElement(pkg + "package", new XAttribute(XNamespace.Xmlns + "pkg", pkg));
                foreach (var entry in zip.Entries.Where(e => e.FullName != "[Content_Types].xml" && e.Length > 0))
                {
                    string partName = "/" + entry.FullName;
                    string type = (string)types.Root.Elements(ct + "Override").FirstOrDefault(o => (string)o.Attribute("PartName") == partName)?.Attribute("ContentType")
                        ?? (string)types.Root.Elements(ct + "Default").FirstOrDefault(d => string.Equals((string)d.Attribute("Extension"), Path.GetExtension(partName).TrimStart('.'), StringComparison.OrdinalIgnoreCase))?.Attribute("ContentType");
                    var part = new XElement(pkg + "part", new XAttribute(pkg + "name", partName), new XAttribute(pkg + "contentType", type ?? "application/octet-stream"));
                    using (var stream = entry.Open())
                    {
                        if (type != null && type.EndsWith("xml"))
                            part.Add(new XElement(pkg + "xmlData", XElement.Load(stream)));
                        else
                        {
                            var ms = new MemoryStream();
                            stream.CopyTo(ms);
                            part.Add(new XAttribute(pkg + "compression", "store"), new XElement(pkg + "binaryData", Convert.ToBase64String(ms.ToArray())));
                        }
                    }
                    root.Add(part);
                }
                return new XDeclaration("1.0", "UTF-8", "yes") + Environment.NewLine + root;
            }
        }
    }
}
