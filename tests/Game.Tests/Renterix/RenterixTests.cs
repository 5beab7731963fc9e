/*
 * Tests of the Renterix ad client against AdServer. Each test points the static
 * RenterixSender.s_settingsURL at the local server; Dispose restores the URL and resets the host.
 * Client lays the client's five components on one object, and Pump runs frames until a condition
 * holds or 10 seconds pass. The tests cover fetching, caching and fallback of settings, parsing of
 * only the outer config, the minimum-version cutoff, sending and offline saving of impressions,
 * the dialog rate limit, and the image cache kept in PlayerPrefs lists and PNG files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Renterix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Ads
{
    public class RenterixTests : EngineTest, IDisposable
    {
        readonly AdServer m_server = new AdServer();
        /// <summary>
        /// The static URL is kept so Dispose can put it back; otherwise the local server's URL
        /// would carry over into other tests.
        /// </summary>
        readonly string m_settingsURL = RenterixSender.s_settingsURL;

        public RenterixTests()
        {
            RenterixSender.s_settingsURL = m_server.Url;
            // A 4x4 and a 2x2 PNG are served as the two ad images; the width check of 4 identifies
            // ad1.
            m_server.Files["ad1.png"] = new Texture2D(4, 4).EncodeToPNG();
            m_server.Files["ad2.png"] = new Texture2D(2, 2).EncodeToPNG();
        }

        public void Dispose()
        {
            m_server.Dispose();
            RenterixSender.s_settingsURL = m_settingsURL;
            // The listener is closed before the host reset, so no request reaches a closed server
            // mid-reset.
            Host.Reset();
        }

        // settings whose endpoints are on the test server; config adds or overrides fields
        string Settings(string config = "") => ("{'config':{'sendRate':1.2,'sampleRate':0.01,'impressionURL':'U/impression',"
            + "'savedImpressionURL':'U/saved','choiceURL':'U/choice','recallURL':'U/recall'" + config + "},"
            + "'downloads':{'images':[{'guid':'ad1','url':'U/ad1.png'},{'guid':'ad2','url':'U/ad2.png'}]}}").Replace('\'', '"').Replace("U/", m_server.Url);

        // the ad client's object as a scene holds it
        static RenterixSender Client()
        {
            RenterixSender sender = null;
            Host.Lay(() =>
            {
                var go = new GameObject("Renterix", typeof(RenterixManager), typeof(RenterixImageData), typeof(RenterixDownloader), typeof(RenterixSender), typeof(RenterixSampler));
                // The game key is set inside the Lay callback, so it is in place before the client
                // sends its first settings request, which must carry it as game_key.
                go.GetComponent<RenterixManager>().m_gameKey = "game-key";
                sender = go.GetComponent<RenterixSender>();
            });
            return sender;
        }

        // runs frames, in step with the clock, until cond holds
        static bool Pump(Func<bool> cond) => Wait.Until(cond, 10000);

        /// <summary>
        /// Null when no image data is registered under the guid.
        /// </summary>
        static Texture2D Ad(string guid) => RenterixImageData.s_imageData.GetImageData(guid)?.texture;

        // an image showing the texture on a screen space canvas, centred, w x h pixels
        static void Show(Texture2D texture, float w, float h)
        {
            var image = new GameObject("ad", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one / 2);
            // Centred on the screen; the size in pixels decides whether the sampler counts the
            // image, and 20 x 20 falls under the size threshold.
            image.transform.position = new Vector3(Screen.width / 2, Screen.height / 2);
            ((RectTransform)image.transform).sizeDelta = new Vector2(w, h);
        }

        /// <summary>
        /// The sampler's send JSON stays empty until it has sampled a shown ad.
        /// </summary>
        static bool Sampled() => RenterixSampler.s_sampler.GetSendJson() != "";

        static JsonElement Json(string json) => JsonDocument.Parse(json).RootElement;

        /// <summary>
        /// True when any log line contains the text as a substring.
        /// </summary>
        static bool Logged(string text) => Host.Log.Exists(l => l.Contains(text));

        [Fact] // J122
        public void SettingsAreFetchedAppliedAndCached()
        {
            // The server offers a timeout of 1, while the client's config is expected to end up at
            // 3.
            m_server.Settings = Settings(",'timeout':1");
            var sender = Client();
            Assert.True(Pump(() => sender.IsOnline() && Ad("ad1") != null && Ad("ad2") != null));
            var form = m_server.Posted("get_game_settings")[0];
            Assert.Equal(new[] { "9", "game-key", "English", "3381", RenterixManager.GetAppUserId() },
                new[] { form["version"], form["game_key"], form["language"], form["build"], form["device_id"] });
            Assert.Equal(Application.platform.ToString(), Json(form["user_info"]).GetProperty("platform").GetString());
            Assert.Equal(3, sender.GetConfig().timeout);
            // The "U/" prefixes in Settings are replaced with the server URL, so choiceURL becomes
            // the server URL followed by "choice".
            Assert.Equal(m_server.Url + "choice", sender.GetConfig().choiceURL);
            Assert.Equal(4, Ad("ad1").width);
            // The settings text is cached exactly as the server sent it.
            Assert.Equal(m_server.Settings, new RenterixSaver().GetCachedConfig());
        }

        [Fact] // J122
        public void FailedSettingsFallBackOnTheCacheElseFail()
        {
            // First stage: the request is taken but never answered, so the client logs a timeout,
            // finds no cached settings, and stays offline.
            m_server.Silent = true;
            var sender = Client();
            Assert.True(Host.RunUntil(() => Logged("none cached")));
            Assert.True(Logged("Server Config timed out"));
            Assert.False(sender.IsOnline());

            Host.Reset();
            m_server.Silent = false;
            // Second stage: an HTML answer fails to parse, and nothing is cached.
            m_server.Settings = "<html>busy</html>";
            Client();
            Assert.True(Pump(() => Logged("none cached")));
            Assert.True(Logged("Problem Reading JSON from Server"));
            Assert.Null(new RenterixSaver().GetCachedConfig());

            Host.Reset();
            // Third stage: cached settings with sendRate 33 and an unreachable settings URL; the
            // client falls back on the cache and still downloads the images, whose URLs point at
            // the running server.
            new RenterixSaver().CacheConfig(Settings(",'sendRate':33"));
            RenterixSender.s_settingsURL = AdServer.ClosedUrl;
            sender = Client();
            Assert.True(Pump(() => Ad("ad1") != null));
            Assert.True(Logged("Info Download Failure = Cannot connect"));
            Assert.False(Logged("none cached"));
            Assert.Equal(33, sender.GetConfig().sendRate);
        }

        [Fact] // J122: only the outer object's "config" counts
        public void SettingsTakeTheOuterConfigOnly()
        {
            var sender = Client();
            // One "config" sits inside a string value and another is nested under "ads"; only the
            // top-level config, with sendRate 7, is applied.
            sender.ParseSettingsJson("{\"note\":\"\\\"config\\\":{}\",\"ads\":{\"config\":{\"sendRate\":1}},\"config\":{\"sendRate\":7}}", true, false);
            Assert.Equal(7, sender.GetConfig().sendRate);
            // The missing closing brace makes parsing throw FormatException.
            Assert.Throws<FormatException>(() => sender.ParseSettingsJson("{\"config\":{\"sendRate\":7}", true, false));
        }

        [Fact] // J122
        public void ClientBelowMinClientVersionStopsSending()
        {
            // A minClientVersion of 10 is above the version "9" the client reports.
            m_server.Settings = Settings(",'minClientVersion':10");
            var sender = Client();
            Assert.True(Pump(() => Logged("Library out of date")));
            Assert.True(sender.IsClientOutOfDate());
            var ad = new Texture2D(4, 4);
            // Image data is added by hand under guid ad9, so the shown texture has a guid to
            // sample.
            RenterixImageData.s_imageData.AddImageData(new RenterixImageData.ImageData { guid = "ad9", texture = ad });
            Show(ad, 400, 300);
            Assert.True(Host.RunUntil(Sampled));
            Thread.Sleep(2300); // past any send time the server's sendRate would give
            Host.Quit();
            // After quitting, no impression is posted within 300 ms and none is saved either.
            Assert.False(SpinWait.SpinUntil(() => m_server.Posted("impression").Count > 0, 300));
            Assert.Equal(0, sender.GetSaver().GetNumSaved());
        }

        [Fact] // J123
        public void ImpressionsAreSentEverySendRateAndOnQuit()
        {
            m_server.Settings = Settings();
            var sender = Client();
            Assert.True(Pump(() => Ad("ad1") != null && Ad("ad2") != null));
            Show(Ad("ad1"), 400, 300);
            Show(Ad("ad2"), 20, 20); // under sizeThreshold of the screen
            Assert.True(Host.RunUntil(Sampled));
            // Waits for exactly one impression post before reading its form.
            Assert.True(Pump(() => m_server.Posted("impression").Count == 1));
            var form = m_server.Posted("impression")[0];
            Assert.Equal("SendMessage", form["Action"]);
            var body = Json(form["MessageBody"]);
            Assert.Equal(new[] { "9", RenterixManager.GetAppUserId(), "1" },
                new[] { body.GetProperty("version").GetString(), body.GetProperty("device_id").GetString(), body.GetProperty("dev_env").GetString() });
            var view = Json(body.GetProperty("view_info").GetString());
            // ad1 has a positive view count, and ad2, shown under the size threshold, is left out.
            Assert.True(int.Parse(view.GetProperty("ad1").GetString()) > 0);
            Assert.False(view.TryGetProperty("ad2", out _));

            Host.Frames(2);
            // The count is taken after two more frames, so the quit's send can be told apart from
            // the regular one.
            int sent = m_server.Posted("impression").Count;
            Thread.Sleep(2300); // the next send is due
            Host.Quit();
            Assert.True(SpinWait.SpinUntil(() => m_server.Posted("impression").Count == sent + 1, 5000));
        }

        [Fact] // J123
        public void OfflineImpressionsAreSavedThenSentAfterTheNextFetch()
        {
            // The path is kept so the second client, after Host.Reset, reads the same saved
            // impressions.
            string data = Host.PersistentDataPath;
            // Cached settings that allow one saved summary, with an unreachable settings URL, so
            // impressions are saved rather than sent.
            new RenterixSaver().CacheConfig(Settings(",'maxSavedSummaries':1"));
            RenterixSender.s_settingsURL = AdServer.ClosedUrl;
            var sender = Client();
            Assert.True(Pump(() => Ad("ad1") != null));
            Show(Ad("ad1"), 400, 300);
            Assert.True(Host.RunUntil(Sampled));
            Assert.True(Pump(() => sender.GetSaver().GetNumSaved() == 1));
            // With one already saved, a limit of 1 refuses this one; raising the limit to 5 with
            // enableImpressionCache 0 still saves nothing, so the count stays at 1.
            sender.GetSaver().SaveImpressions("{}"); // over maxSavedSummaries
            sender.GetConfig().maxSavedSummaries = 5;
            sender.GetConfig().enableImpressionCache = 0;
            sender.GetSaver().SaveImpressions("{}");
            Assert.Equal(1, sender.GetSaver().GetNumSaved());
            Assert.Empty(m_server.Posted("impression"));

            Host.Reset();
            Host.PersistentDataPath = data;
            RenterixSender.s_settingsURL = m_server.Url;
            m_server.Settings = Settings();
            sender = Client();
            // The next fetch posts the saved summaries to "saved" with num_saved 1 and ad1's data
            // in payload_0, then empties the saver.
            Assert.True(Pump(() => m_server.Posted("saved").Count == 1));
            var saved = Json(Json(m_server.Posted("saved")[0]["MessageBody"]).GetProperty("view_info").GetString());
            Assert.Equal("1", saved.GetProperty("num_saved").GetString());
            Assert.True(Json(saved.GetProperty("payload_0").GetString()).TryGetProperty("ad1", out _));
            Assert.Equal(0, sender.GetSaver().GetNumSaved());
        }

        [Fact] // J124
        public void DialogsArePostedAtMostOnePerMaxDialogRate()
        {
            m_server.Settings = Settings();
            var sender = Client();
            // Submitted before the client is online; only the later choice "a" reaches the server.
            sender.SubmitBrandChoice("{\"brand\":\"offline\"}");
            Assert.True(Pump(() => sender.IsOnline()));
            sender.SubmitBrandChoice("{\"brand\":\"a\"}");
            // A recall that follows the choice this soon is held back as an early dialog.
            sender.SubmitBrandRecall("{\"brand\":\"early\"}");
            Assert.Equal(1, sender.GetNumEarlyDialogs());
            // With maxDialogRate 0 the next recall goes out, the held one is no longer counted,
            // and "b" is the recall that gets posted.
            sender.GetConfig().maxDialogRate = 0;
            sender.SubmitBrandRecall("{\"brand\":\"b\"}");
            Assert.Equal(0, sender.GetNumEarlyDialogs());
            Assert.True(SpinWait.SpinUntil(() => m_server.Posted("recall").Count == 1 && m_server.Posted("choice").Count == 1, 5000));
            // A short wait gives any extra choice post time to arrive before asserting that there
            // is only one.
            Thread.Sleep(50);
            Assert.Equal("{\"brand\":\"a\"}", Json(m_server.Posted("choice")[0]["MessageBody"]).GetProperty("view_info").GetString());
            Assert.Equal("{\"brand\":\"b\"}", Json(m_server.Posted("recall")[0]["MessageBody"]).GetProperty("view_info").GetString());
            Assert.Single(m_server.Posted("choice"));
        }

        /// <summary>
        /// PlayerPrefs keys of two comma-terminated lists, cached guids and their dates, which are
        /// expected to match in length.
        /// </summary>
        const string CacheList = "renterix_db.v1.image_cache_list", DatesList = "renterix_db.v1.image_dates_list";

        static string CacheFile(string guid) => Host.PersistentDataPath + "/renterix_image_cache_" + guid + ".png";

        static RenterixSaver Saver()
        {
            // No settings are reachable, so the saver works on its own; one frame lets the
            // components run.
            RenterixSender.s_settingsURL = AdServer.ClosedUrl;
            var sender = Client();
            Host.Frame();
            return sender.GetSaver();
        }

        [Fact] // J125
        public void ImageCacheFindsFreshImagesOnly()
        {
            var saver = Saver();
            saver.CacheTexture("a", new Texture2D(4, 4));
            saver.CacheTexture("b", new Texture2D(4, 4));
            // Caching "a" again moves it to the end of the list, giving "b,a,".
            saver.CacheTexture("a", new Texture2D(4, 4));
            Assert.Equal("b,a,", PlayerPrefs.GetString(CacheList));
            Assert.True(new Texture2D(1, 1).LoadImage(File.ReadAllBytes(CacheFile("a"))));
            Assert.Equal("file:///" + CacheFile("a"), saver.GetTextureCacheURL("a"));
            Assert.Null(saver.GetTextureCacheURL("c"));
            File.Delete(CacheFile("b"));
            Assert.Null(saver.GetTextureCacheURL("b"));
            // Dates far in the past make every entry stale, so "a" is no longer found even though
            // its file exists.
            PlayerPrefs.SetString(DatesList, "2000-01-01T00:00:00.000,2000-01-01T00:00:00.000,");
            Assert.Null(saver.GetTextureCacheURL("a"));
        }

        [Fact] // J125
        public void ImageCachePurgesImagesWithoutAdDataAndClears()
        {
            var saver = Saver();
            saver.CacheTexture("a", new Texture2D(4, 4));
            saver.CacheTexture("b", new Texture2D(4, 4));
            // a fresh cached image is read from the cache, not from its (unreachable) URL
            RenterixDownloader.s_downloader.ParseJson("{\"images\":[{\"guid\":\"a\",\"url\":\"" + AdServer.ClosedUrl + "a.png\"}]}");
            Assert.True(Pump(() => Ad("a") != null));
            Assert.True(File.Exists(CacheFile("b"))); // under imageCacheSize
            // Once the size limit is lowered to 10, purging deletes "b", which has no ad data, and
            // keeps "a".
            RenterixSender.s_sender.GetConfig().imageCacheSize = 10;
            saver.PurgeOldImages();
            Assert.False(File.Exists(CacheFile("b")));
            Assert.Equal("a,", PlayerPrefs.GetString(CacheList));
            saver.ClearTextureCache();
            Assert.False(File.Exists(CacheFile("a")));
            Assert.Equal("", PlayerPrefs.GetString(CacheList));
        }

        [Fact] // J125: lists of different lengths
        public void CorruptedImageCacheCountsAsMissingAndIsCleared()
        {
            var saver = Saver();
            foreach (string guid in new[] { "a", "b", "c" }) saver.CacheTexture(guid, new Texture2D(4, 4));
            // The dates list is cut to one entry while three guids remain; the lookup returns null
            // and clears the whole cache, files included.
            PlayerPrefs.SetString(DatesList, PlayerPrefs.GetString(DatesList).Split(',')[0] + ",");
            Assert.Null(saver.GetTextureCacheURL("c"));
            Assert.Equal("", PlayerPrefs.GetString(CacheList));
            Assert.False(File.Exists(CacheFile("a")));
        }
    }
}
