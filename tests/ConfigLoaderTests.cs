/*
 * Tests the settings singleton against its file on disk. A missing file is recreated from the
 * type's defaults. An edited file is read back by Reload and overwritten by SaveConfig. JSON that
 * fails to parse, or is null, falls back to defaults. Each test deletes the file first, so earlier
 * runs leave nothing behind.
 */
using System.IO;
using Xunit;

namespace Common.Tests
{
    // Every settings type of this assembly shares one config.json, so these tests run in one class,
    // one after another, each with a type of its own for each singleton it needs.
    public class MissingSettings { public string Name { get; set; } = "default"; }
    public class PresentSettings { public string Name { get; set; } = "default"; }
    public class BrokenSettings { public string Name { get; set; } = "default"; }

    public class ConfigLoaderTests
    {
        /// <summary>
        /// Creates the settings folder and deletes any settings file, so each test starts with no
        /// file at all.
        /// </summary>
        private static string Prepare<T>(ConfigLoader<T> loader) where T : class, new()
        {
            var path = loader.GetFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            return path;
        }

        [Fact]
        public void MissingFileIsWrittenWithDefaults()
        {
            var loader = ConfigLoader<MissingSettings>.Instance;
            var path = Prepare(loader);
            // Changing the value before Reload shows that Reload replaces the object held in
            // memory.
            loader.Config.Name = "changed";

            loader.Reload();

            Assert.Equal("default", loader.Config.Name);
            Assert.Contains("\"Name\":\"default\"", File.ReadAllText(path));
            // The module name is the name of the folder two levels above the settings file.
            var moduleFolder = Path.GetDirectoryName(Path.GetDirectoryName(path));
            Assert.Equal(Path.GetFileName(moduleFolder), loader.GetModNameFromPath());
        }

        [Fact]
        public void PresentFileIsReadReloadedAndSaved()
        {
            var loader = ConfigLoader<PresentSettings>.Instance;
            var path = Prepare(loader);
            File.WriteAllText(path, "{\"Name\":\"edited\"}");

            loader.Reload();
            Assert.Equal("edited", loader.Config.Name);

            loader.Config.Name = "saved";
            loader.SaveConfig();
            Assert.Contains("\"Name\":\"saved\"", File.ReadAllText(path));
        }

        [Theory]
        [InlineData("{not json")]
        [InlineData("null")]
        public void UnreadableOrNullJsonGivesDefaults(string json)
        {
            var loader = ConfigLoader<BrokenSettings>.Instance;
            File.WriteAllText(Prepare(loader), json);
            loader.Config.Name = "changed";

            loader.Reload();

            Assert.Equal("default", loader.Config.Name);
        }
    }
}
