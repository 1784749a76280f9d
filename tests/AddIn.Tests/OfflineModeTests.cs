/*
 * Checks how WebserviceCall uses the test web API server and OfflineModeManager's cache, and how
 * LanguageManager picks translations. The constructor resets the static offline state and points
 * the cache at a fresh temporary folder. Each test therefore starts online with an empty cache,
 * whatever earlier tests left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.Common.OfflineMode;
using Xunit;

namespace AddIn.Tests
{
    [Collection("WebApi")]
    public class OfflineModeTests
    {
        private readonly WebApiServer server;

        public OfflineModeTests(WebApiServer server)
        {
            this.server = server;
            OfflineModeManager.ForcedOfflineDate = null;
            OfflineModeManager.IsOffline = null;
            OfflineModeManager.Responses.Clear();
            OfflineModeManager.CachedResponseSignatures = null;
            OfflineModeManager.OFFLINE_MODE_FOLDER = Path.Combine(Path.GetTempPath(), "addin-tests-" + Guid.NewGuid()) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Every call carries authKey "key 1", which appears in the query string as key+1.
        /// </summary>
        private static WebserviceCall Call(string method) => new WebserviceCall(method, new List<WSParameter> { new WSParameter("authKey", "key 1") });

        [Fact]
        public void Call_is_answered_by_the_server_and_from_the_cache_when_it_is_down()
        {
            server.Answers["GetTemplates"] = q => (200, "[\"Letter\"]");
            var call = Call("GetTemplates");
            Assert.Equal(HttpStatusCode.OK, call.Execute().StatusCode);
            Assert.Equal("[\"Letter\"]", call.Response.Content);
            Assert.Contains("GetTemplates?authKey=key+1", server.Queries);

            // The server is stopped, and both the in-memory responses and the cache are cleared.
            // The call can then only be answered by the offline copy kept from the first call.
            server.Stop();
            // The finally block restarts the server even after a failed assert, because the rest
            // of the WebApi collection shares it.
            try
            {
                OfflineModeManager.Responses.Clear();
                OfflineModeManager.ClearCache("");
                var offline = Call("GetTemplates");
                offline.Execute();
                Assert.Equal("[\"Letter\"]", offline.Response.Content);
                Assert.True(OfflineModeManager.IsOffline);
                Assert.True(OfflineModeManager.IsForcedOffline);
            }
            finally { server.Start(); }
        }

        [Fact]
        public void No_answer_is_tried_three_times()
        {
            server.Answers["GetAuthors"] = q => (200, "[]");
            // The server drops two requests unanswered, so the third attempt gets through. That
            // gives three hits, and the manager stays online.
            server.DropNext = 2;
            var call = Call("GetAuthors");
            Assert.Equal(HttpStatusCode.OK, call.Execute().StatusCode);
            Assert.Equal(3, server.Hits["GetAuthors"]);
            Assert.False(OfflineModeManager.IsOffline);
        }

        [Fact]
        public void Cached_answer_is_reused_until_cleared_and_an_error_status_falls_back_at_once()
        {
            server.Answers["GetAddress"] = q => (200, "\"v1\"");
            Call("GetAddress").Execute();
            server.Answers["GetAddress"] = q => (200, "\"v2\"");
            var cached = Call("GetAddress");
            cached.Execute();
            Assert.Equal("\"v1\"", cached.Response.Content);
            // One hit only: the second call was served v1 from the cache without reaching the
            // server.
            Assert.Equal(1, server.Hits["GetAddress"]);

            OfflineModeManager.ClearCache("");
            var refreshed = Call("GetAddress");
            refreshed.Execute();
            Assert.Equal("\"v2\"", refreshed.Response.Content);

            // A 500 is not retried. Hits go from 2 to 3, the last good answer v2 is returned, and
            // the manager goes offline.
            server.Answers["GetAddress"] = q => (500, "");
            OfflineModeManager.ClearCache("");
            var failed = Call("GetAddress");
            failed.Execute();
            Assert.Equal("\"v2\"", failed.Response.Content);
            Assert.Equal(3, server.Hits["GetAddress"]);
            Assert.True(OfflineModeManager.IsOffline);
        }

        [Fact]
        public void Language_manager_translates_from_the_downloaded_texts()
        {
            LanguageManager.currentLanguage = LanguageEnum.French;
            Assert.Equal("Document vierge", LanguageManager.GetTranslation(LanguageConstants.BlankDocument, "Blank Document"));
        }

        [Fact]
        public void Missing_or_blank_translation_gives_the_default()
        {
            LanguageManager.currentLanguage = LanguageEnum.French;
            // Key 0x2 has no French text, so the default Memo comes back.
            Assert.Equal("Memo", LanguageManager.GetTranslation(0x2, "Memo"));
            // A blank translation counts as missing and also gives the default.
            Assert.Equal("Test", LanguageManager.GetTranslation(LanguageConstants.Test, "Test"));
            LanguageManager.currentLanguage = LanguageEnum.English;
            // Here English gives back the default text passed in.
            Assert.Equal("Blank Document", LanguageManager.GetTranslation(LanguageConstants.BlankDocument, "Blank Document"));
        }
    }
}
