// Stands in for the document-management system and its Word plug-in, which the add-in reaches through the
// remote connectors of 011/012 (iManage), a COM add-in's automation object (NetDocuments) and Word macros
// (OpenText eDocs). Documents are files in a folder, each with its profile beside it
// (<number>_<version>.profile.json); the add-in's data-fill answers are filed there too. Through the connector
// the load answers the filed file's path; through the COM add-in and the macros it hands the path back to the
// add-in's own COM object (COMAddIns "SoldeTo", LoadDMSDataFile), as those plug-ins do.
using System;
using System.IO;
using System.Linq;
using LordeTro.RemoteConnector;
using LordeTro.RemoteConnectorV2;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace DmsPlugIn
{
    /// <summary>A document's profile, named as the add-in reads it (DMSVariables).</summary>
    public class Profile
    {
        public string DocumentNumber { get; set; }
        public string DocumentVersion { get; set; }
        public string DatabaseName { get; set; }
        public string AuthorId { get; set; }
        public string ClientId { get; set; }
        public string Matter { get; set; }
        public string DocumentDescription { get; set; }
        public string FileName { get; set; }
    }

    public class DmsPlugIn : MarshalByRefObject, IWordLXPlugInWrapper, ILordeTroPlugInWrapperV2
    {
        /// <summary>Where the add-in writes the answers it asks the plug-in to file.</summary>
        public static readonly string AnswersFile = Path.Combine(Path.GetTempPath(), "DataFillAnswers.JSON");
        private const string VariablePrefix = "IManageDocInfoCache";

        private readonly string folder;
        private readonly string database;

        public DmsPlugIn(string folder, string database)
        {
            this.folder = Path.GetFullPath(folder);
            this.database = database;
            Directory.CreateDirectory(this.folder);
        }

        /// <summary>Hooks up to the add-in's connectors, as the plug-in does once Word has started the add-in.</summary>
        public void Hookup(IWordLXRemoteConnector connector, ILordeTroRemoteConnectorV2 connectorV2)
        {
            connector?.HookupPlugIn(this);
            connectorV2?.HookupPlugIn(this);
        }

        /// <summary>Registers the plug-in as the COM add-in progId in Word and hands out its automation object.</summary>
        public void RegisterComAddIn(Application word, string progId)
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Office\Word\Addins\" + progId, "LoadBehavior", 3);
            word.COMAddIns.Update();
            word.COMAddIns.Item(progId).Object = new AutomationObject(this, word);
        }

        /// <summary>Offers the profile look-ups and the data-file calls as Word macros.</summary>
        public void RegisterMacros(Application word)
        {
            word.Macros["GetDMSVariables"] = args => GetDMSVariables((string)args[0]);
            word.Macros["IsThisDocumentFromDMS"] = args => IsThisDocumentFromDMS((string)args[0]);
            word.Macros["SaveDataFile"] = args => { SaveDataFile(); return null; };
            word.Macros["LoadDataFile"] = args => { HandBack(word); return null; };
        }

        /// <summary>The COM add-in's automation object: the profile look-ups, and the data-file calls.</summary>
        public class AutomationObject
        {
            private readonly DmsPlugIn plugIn;
            private readonly Application word;

            internal AutomationObject(DmsPlugIn plugIn, Application word) { this.plugIn = plugIn; this.word = word; }

            public string GetDMSVariables(string fullName) => plugIn.GetDMSVariables(fullName);
            public bool IsThisDocumentFromDMS(string fullName) => plugIn.IsThisDocumentFromDMS(fullName);
            public void SaveDataFile() => plugIn.SaveDataFile();
            public void LoadDataFile() => plugIn.HandBack(word);
        }

        /// <summary>Hands the add-in a copy of the answers filed last through its COM object; "" when none are filed.</summary>
        private void HandBack(Application word)
        {
            dynamic addIn = word.COMAddIns.Item("SoldeTo").Object;
            addIn.LoadDMSDataFile(LoadDataFile() ?? "");
        }

        /// <summary>
        /// Files the document: a new number when it is not in the store yet, else the next version of
        /// its number. The profile goes into the document's variables, as the add-in reads them.
        /// </summary>
        public Profile Save(Document document, string authorId, string clientId, string matter, string description)
        {
            Profile previous = ProfileOf(document.FullName);
            var profile = new Profile
            {
                DocumentNumber = previous?.DocumentNumber ?? (Profiles().Select(p => int.Parse(p.DocumentNumber)).DefaultIfEmpty(1000).Max() + 1).ToString(),
                DocumentVersion = ((previous == null ? 0 : int.Parse(previous.DocumentVersion)) + 1).ToString(),
                DatabaseName = database, AuthorId = authorId, ClientId = clientId, Matter = matter, DocumentDescription = description
            };
            profile.FileName = Path.Combine(folder, profile.DocumentNumber + "_" + profile.DocumentVersion + ".docx");
            WriteVariables(document, profile);
            document.SaveAs(profile.FileName);
            File.WriteAllText(ProfilePath(profile), JsonConvert.SerializeObject(profile));
            return profile;
        }

        /// <summary>Opens the latest version of the document number in Word, with its profile in its variables.</summary>
        public Document Open(Application word, string documentNumber)
        {
            Profile profile = Profiles().Where(p => p.DocumentNumber == documentNumber).OrderBy(p => int.Parse(p.DocumentVersion)).LastOrDefault()
                ?? throw new FileNotFoundException("No document " + documentNumber + " in " + database + ".");
            Document document = word.Documents.Add(profile.FileName);
            document.SaveAs(profile.FileName);
            WriteVariables(document, profile);
            return document;
        }

        public string GetDMSVariables(string fullName)
        {
            Profile profile = ProfileOf(fullName);
            return profile == null ? null : JsonConvert.SerializeObject(profile);
        }

        public bool IsThisDocumentFromDMS(string fullName) => ProfileOf(fullName) != null;

        public string CallConnectorMethod(string method, string parameters)
        {
            switch (method)
            {
                case "GetDMSVariables": return GetDMSVariables(parameters);
                case "IsThisDocumentFromDMS": return IsThisDocumentFromDMS(parameters).ToString();
                default: throw new NotSupportedException("The plug-in has no method " + method + ".");
            }
        }

        /// <summary>Files the answers the add-in has just written as a new document of the store.</summary>
        public void SaveDataFile()
        {
            var profile = new Profile
            {
                DocumentNumber = (Profiles().Select(p => int.Parse(p.DocumentNumber)).DefaultIfEmpty(1000).Max() + 1).ToString(),
                DocumentVersion = "1", DatabaseName = database, DocumentDescription = "Data fill answers"
            };
            profile.FileName = Path.Combine(folder, profile.DocumentNumber + "_1.json");
            File.Copy(AnswersFile, profile.FileName);
            File.WriteAllText(ProfilePath(profile), JsonConvert.SerializeObject(profile));
        }

        /// <summary>A copy of the answers filed last, for the add-in to read; null when none are filed.</summary>
        public string LoadDataFile()
        {
            Profile latest = Profiles().Where(p => p.FileName.EndsWith(".json")).OrderBy(p => int.Parse(p.DocumentNumber)).LastOrDefault();
            if (latest == null) return null;
            string copy = Path.Combine(Path.GetTempPath(), "dms-" + latest.DocumentNumber + "-" + Guid.NewGuid().ToString("N") + ".json");
            File.Copy(latest.FileName, copy);
            return copy;
        }

        private Profile ProfileOf(string fullName) => fullName == null ? null
            : Profiles().FirstOrDefault(p => string.Equals(p.FileName, Path.GetFullPath(fullName), StringComparison.OrdinalIgnoreCase));

        private Profile[] Profiles() => Directory.GetFiles(folder, "*.profile.json").Select(f => JsonConvert.DeserializeObject<Profile>(File.ReadAllText(f))).ToArray();

        private string ProfilePath(Profile profile) => Path.Combine(folder, profile.DocumentNumber + "_" + profile.DocumentVersion + ".profile.json");

        private static void WriteVariables(Document document, Profile profile)
        {
            foreach (Variable variable in document.Variables)
            {
                if (variable.Name.StartsWith(VariablePrefix)) variable.Delete();
            }
            foreach (var property in typeof(Profile).GetProperties().Where(p => p.Name != nameof(Profile.FileName) && p.GetValue(profile) != null))
            {
                document.Variables.Add(VariablePrefix + "(" + property.Name + ")", property.GetValue(profile));
            }
        }
    }
}
