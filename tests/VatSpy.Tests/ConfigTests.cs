/*
 * Round-trips a VatSpyConfig through a file in the temp folder. Load on a path that doesn't exist
 * keeps the defaults, and the changed settings are then saved. The XML text is checked for element
 * names whose case differs from the properties (FIR, UIR, CIDs). A fresh config loaded from the
 * file must then give back each value.
 */
using System.IO;
using BelnoBex.Quamerio.VatSpy.Config;
using BelnoBex.Quamerio.VatSpy.Data;
using BelnoBex.Quamerio.VatSpy.Ui;
using BelnoBex.Quamerio.VatSpy.Ui.Map;
using Xunit;

namespace BelnoBex.Quamerio.VatSpy.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void SaveThenLoadKeepsSettingsUnderTheOldElementNames()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var config = new VatSpyConfig();
            // a missing file is no error: the defaults stay, and Save writes the file
            config.Load(path);
            Assert.Equal("KZBW", config.LastViewedFir);

            config.LastViewedFir = "EGTT";
            config.ColorUir = new GlColor(0.25f, 0.5f, 1f);
            config.LastMapCenter = new WorldPoint(51.5, -0.1);
            config.Filters.Add(new Filter { Name = "Heathrow", Cids = { "1234567" } });
            config.MapBookmarks.Add(new MapBookmark(new WorldPoint(40, -74), 12.5, "New York"));
            config.Save();

            var xml = File.ReadAllText(path);
            Assert.Contains("<LastViewedFIR>EGTT</LastViewedFIR>", xml);
            Assert.Contains("<ColorUIR>", xml);
            Assert.Contains("<CIDs>", xml);

            var loaded = new VatSpyConfig();
            loaded.Load(path);
            Assert.Equal("EGTT", loaded.LastViewedFir);
            // Exact equality works here because 0.5 is exact as a float, and -0.1 has to come back
            // as the same double it was saved from.
            Assert.Equal(0.5f, loaded.ColorUir.Green);
            Assert.Equal(-0.1, loaded.LastMapCenter.Lon);
            Assert.Equal("1234567", Assert.Single(loaded.Filters).Cids[0]);
            Assert.Equal(12.5, Assert.Single(loaded.MapBookmarks).Width);
            File.Delete(path);
        }
    }
}
