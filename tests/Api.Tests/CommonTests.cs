/*
 * Tests helpers of the shared API library one at a time: error code lookups, the text-file trace
 * log writer, endpoint binding settings read back from XML, display values for additional fields,
 * and JSON round trips of response and note data. Each test builds its own objects. The trace test
 * works in a fresh temporary folder, and the binding test clears the static binding settings
 * before and after it sets its own XML.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Interface.Foundation.Common;
using Interface.Foundation.Common.PerformanceMeasure;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.ServiceModel;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace Api.Tests
{
    public class CommonTests
    {
        [Fact]
        public void ErrorCodeMeaningComesFromResources()
        {
            // Meanings are looked up by code; a code with no entry, such as 987654, gives the
            // fixed text "Unknown error code" instead of throwing.
            Assert.Equal("Activity cannot be deleted.", ErrorCode.GetMeaning(ErrorCode.ActivityCannotBeDeleted));
            Assert.Equal("Unknown error code", ErrorCode.GetMeaning(987654));
            // An id missing from the database maps to the HTTP not-found code.
            Assert.Equal(ErrorCode.HttpCode.RequestUriNotFound, ErrorCode.GetHttpCode(ErrorCode.InputIdNotFoundInDatabase));
            // The suggestion lists the valid values separated by spaces, in the order given.
            Assert.Contains("1 Home 3", ErrorCode.CreateErrorSuggestionForValidValues(new object[] { 1, "Home", 3 }));
        }

        /// <summary>
        /// A minimal log entry for the writer; CreateDateTimeString formats CreateDateTime.Value,
        /// so CreateDateTime must be set, as the test does.
        /// </summary>
        private class Entry : ILogEntry
        {
            public DomainId ApplicationId { get; set; }
            public LogLevel Level { get; set; }
            public string Category { get; set; }
            public LogAction Action { get; set; }
            public string GroupId { get; set; }
            public string ClassName { get; set; }
            public string MethodName { get; set; }
            public string ClientMachine { get; set; }
            public string HostMachine { get; set; }
            public string LogMessage { get; set; }
            public string StackTrace { get; set; }
            public DomainId UserId { get; set; }
            public int ThreadId { get; set; }
            public DateTime? CreateDateTime { get; set; }
            public string CreateDateTimeString { get { return CreateDateTime.Value.ToString("yyyy-MM-dd HH:mm:ss"); } }
        }

        [Fact]
        public void TraceLogWriterWritesOneLinePerEntryAndFindsOldFiles()
        {
            // A folder name made unique by a GUID keeps runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "apitrace" + Guid.NewGuid().ToString("N"));
            var writer = new TextFileTraceLogWriter(dir, "IA_Log");
            writer.WriteLogEntry(new Entry { ApplicationId = 7, Level = LogLevel.Warning, Action = LogAction.SQL, ClassName = "C",
                LogMessage = "hello", CreateDateTime = new DateTime(2026, 1, 2, 3, 4, 5) });

            string file = Directory.GetFiles(dir).Single();
            // The file is named with the prefix and today's date, not with the entry's
            // CreateDateTime.
            Assert.StartsWith("IA_Log-" + DateTime.Today.ToString("yyyy-MM-dd"), Path.GetFileName(file));
            // One entry gives one line: the creation time, then the set fields in a fixed order
            // with the message in brackets; fields left unset, such as Category and MethodName, do
            // not appear.
            Assert.Equal("CreateDate=2026-01-02 03:04:05, AppId=7, Level=Warning, Action=SQL, ClassName=C, Detail=[hello]",
                File.ReadAllLines(file).Single());
            // A file dated today is not old when the cutoff is today, but is when the cutoff is
            // tomorrow, so only files dated before the cutoff count.
            Assert.Empty(writer.GetOldLogFiles(GlobalDateTime.CreateUnspecifiedDateTime(DateTime.Today)));
            Assert.Single(writer.GetOldLogFiles(GlobalDateTime.CreateUnspecifiedDateTime(DateTime.Today.AddDays(1))));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void BindingSettingsComeFromTheServerSettingsXml()
        {
            // A non-default binding and an explicit message size, so reading them back shows that
            // both values came from the XML.
            var settings = new EndpointBindingMetadata { DefaultBinding = EndpointBindingMetadata.BindingType.BasicHttp };
            settings.WebHttpBindingDefaults.MaxReceivedMessageSize = 4096;
            string xml = EndpointBindingMetadata.GetXmlFromInstance(settings);

            // Clearing first makes GetInstance build from RawXml rather than from an instance held
            // from earlier; clearing again afterward keeps these settings from other users of the
            // static state.
            EndpointBindingMetadata.Clear();
            EndpointBindingMetadata.RawXml = xml;
            EndpointBindingMetadata current = EndpointBindingMetadata.GetInstance();
            EndpointBindingMetadata.Clear();

            Assert.Equal(EndpointBindingMetadata.BindingType.BasicHttp, current.DefaultBinding);
            Assert.Equal(4096, current.WebHttpBindingDefaults.MaxReceivedMessageSize);
        }

        [Fact]
        public void AdditionalFieldDisplayValues()
        {
            var calculator = new AdditionalFieldDisplayValueCalculator("Yes", "No");
            // 0 shows as the false text and -1 as the true text given to the constructor.
            Assert.Equal("No", calculator.GetShortBooleanDisplayValue(0));
            Assert.Equal("Yes", calculator.GetShortBooleanDisplayValue(-1));
            // Users show as last name, comma, first name, with the middle name appended; without a
            // middle name it is left off, and without a last name the result is empty.
            Assert.Equal("Smith, John Q", calculator.GetUserDisplayValue(new AdditionalFieldDisplayValueCalculator.UserItemValue("John", "Smith", "Q")));
            Assert.Equal("Smith, John", calculator.GetUserDisplayValue(new AdditionalFieldDisplayValueCalculator.UserItemValue("John", "Smith", null)));
            Assert.Equal("", calculator.GetUserDisplayValue(new AdditionalFieldDisplayValueCalculator.UserItemValue("John", null, null)));
            // The decimal is written without grouping separators.
            Assert.Equal("1234.5", calculator.GetDecimalDisplayValue(1234.5));
        }

        [Fact]
        public void ResponseTravelsAsJsonWithItsTiming()
        {
            // ErrorCode and PerformanceData travel along with the list and must survive the round
            // trip.
            var response = new FindPhoneTypesResponse { ErrorCode = ErrorCode.InputIdNotFoundInDatabase,
                PerformanceData = new LinkedMethod { Method = new MeasuredMethod { Name = "FindPhoneTypes" } } };
            response.PhoneTypes = new System.Collections.Generic.List<PhoneTypeData> { new PhoneTypeData { Id = "3", Name = "Mobile" } };
            var serializer = new DataContractJsonSerializer(typeof(FindPhoneTypesResponse));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, response);
            // Writing leaves the stream at its end, so it is rewound before reading.
            stream.Position = 0;

            var read = (FindPhoneTypesResponse)serializer.ReadObject(stream);

            // One phone type gives an item count of 1.
            Assert.Equal(1, read.GetItemCount());
            Assert.Equal("Mobile", read.PhoneTypes[0].Name);
            Assert.Equal(ErrorCode.InputIdNotFoundInDatabase, read.ErrorCode);
            Assert.Equal("FindPhoneTypes", read.PerformanceData.Method.Name);
            // ToString renders the response's fields as XML-style elements.
            Assert.Contains("<Name>Mobile</Name>", response.ToString());
            // A null end date shows as <null>.
            Assert.Equal("FromDateTime=[2026-01-02], ToDateTime=[<null>]",
                new ZalsaRen.InterAction.API.Transport.Requests.SimpleDateRangeData { FromDate = "2026-01-02" }.ToString());
        }

        [Fact]
        public void NoteTravelsAsJsonWithItsExternalSystem()
        {
            // The same round trip for a note, checking that the external system fields survive it.
            var serializer = new DataContractJsonSerializer(typeof(NoteData));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, new NoteData { Body = "Met at the fair", IsExternalSystemManaged = true, ExternalSystemId = "12", ExternalSystemSourceId = "3" });
            stream.Position = 0;

            var read = (NoteData)serializer.ReadObject(stream);

            Assert.Equal("Met at the fair", read.Body);
            Assert.True(read.IsExternalSystemManaged);
            Assert.Equal("12", read.ExternalSystemId);
            Assert.Equal("3", read.ExternalSystemSourceId);
        }
    }
}
