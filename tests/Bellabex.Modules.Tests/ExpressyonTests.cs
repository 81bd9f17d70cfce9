/*
 * Exercises ExpressyonUpdate against the expressyon endpoint of the StandInServer collection.
 * Start is tried with a known key and an unknown key. UpdateConfig writes a config file into a
 * temporary folder and rebuilds it only when the start URL changes.
 */
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Bellabex.Modules.Expressyon.Data.Updates;
using Xunit;

namespace Bellabex.Modules.Tests
{
    [Collection("StandInServer")]
    public class ExpressyonTests
    {
        private const string ApiUrl = StandInServerFixture.BaseUrl + "/expressyon";

        [Fact]
        public void Start_SendsTheDymKeyOfTheKey_AndGivesTheSurvey()
        {
            var response = new ExpressyonUpdate(ApiUrl, "DEMO-KIOSK-0001").Start();

            Assert.True(response.Success);
            Assert.True(response.HasSurvey);
            Assert.Equal(StandInServerFixture.BaseUrl + "/media/enquete.html", response.Url);
            // An unknown key yields an unsuccessful response rather than an exception.
            Assert.False(new ExpressyonUpdate(ApiUrl, "UNKNOWN-KEY").Start().Success);
        }

        [Fact]
        public void UpdateConfig_KeepsAConfigWithTheSameStartUrl_AndRebuildsOneWithAnother()
        {
            using (var folder = new TempFolder())
            {
                var update = new ExpressyonUpdate(ApiUrl, "DEMO-KIOSK-0001");
                var config = update.UpdateConfig(folder.Path, "http://a.example/");
                // The appended marker shows whether the next call rewrites the file. It survives
                // when the URL is unchanged and disappears once the file is rebuilt.
                File.AppendAllText(config, "<!-- kept -->");

                Assert.Equal(config, update.UpdateConfig(folder.Path, "http://a.example/"));
                Assert.Contains("kept", File.ReadAllText(config));

                update.UpdateConfig(folder.Path, "http://b.example/");

                Assert.DoesNotContain("kept", File.ReadAllText(config));
                // The rebuilt file is parsed as XML. It must hold exactly one add element keyed
                // StartUrl, whose value is the new URL.
                var startUrl = XElement.Load(config).Descendants("add").Single(e => e.Attribute("key").Value == "StartUrl");
                Assert.Equal("http://b.example/", startUrl.Attribute("value").Value);
            }
        }
    }
}
