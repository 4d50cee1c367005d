/*
 * Checks that AppConfig keeps settings between instances, writes nothing while its loading flag is
 * set, and falls back to defaults when the settings file can't be parsed; each test runs under
 * TempDataFolder.
 */
using System.IO;
using MelbeTro.CoreFiles;
using Xunit;

namespace Valrevio.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsAreReadBackByANewConfig()
        {
            using (new TempDataFolder())
            {
                // No SaveConfigFile call is made, so the test expects the setters and the path
                // call to have stored the values by the time a second AppConfig loads.
                var config = new AppConfig();
                config.SettingData.IsAppFirstRun = false;
                config.SettingData.Language = ELanguageType.ja_JP;
                config.SettingData.TurnButton = ETurnButton.eBtnGrip;
                config.SettingData.AppCloseType = EAppCloseType.eCloseInstance;
                config.SetRiftCatPath("C:\\RiftCat\\RiftCat.exe");

                var reread = new AppConfig().SettingData;
                Assert.False(reread.IsAppFirstRun);
                Assert.Equal(ELanguageType.ja_JP, reread.Language);
                Assert.Equal(ETurnButton.eBtnGrip, reread.TurnButton);
                Assert.Equal(EAppCloseType.eCloseInstance, reread.AppCloseType);
                Assert.Equal("C:\\RiftCat\\RiftCat.exe", reread.strRiftcatpath);
            }
        }

        [Fact]
        public void NothingIsWrittenWhileLoading()
        {
            using (new TempDataFolder())
            {
                var config = new AppConfig();
                // With the loading flag set, SaveConfigFile writes no file, so a fresh config
                // still reads the default eBtnMenu.
                config.g_bLoadingConfig = true;
                config.SettingData.TurnButton = ETurnButton.eBtnTotch;
                config.SaveConfigFile();

                Assert.False(File.Exists(AppConfig.GetAppSettingFileName()));
                Assert.Equal(ETurnButton.eBtnMenu, new AppConfig().SettingData.TurnButton);
            }
        }

        [Fact]
        public void UnreadableSettingsFileLeavesTheDefaults()
        {
            using (new TempDataFolder())
            {
                // File.WriteAllText needs the file's folder to exist and the test creates none, so
                // it relies on this first AppConfig for it.
                new AppConfig();
                File.WriteAllText(AppConfig.GetAppSettingFileName(), "not a settings file");

                var settings = new AppConfig().SettingData;
                Assert.True(settings.IsAppFirstRun);
                Assert.Equal(EAppCloseType.eMinSize, settings.AppCloseType);
            }
        }
    }
}
