/*
 * Tests Settings by saving and loading UserSetting.xml under a fresh temporary folder that
 * XDG_CONFIG_HOME points to, which keeps test output out of the real user folder. xUnit builds a
 * new instance for each test, so the constructor and Dispose create and remove the folder and
 * restore the variable around every test. The tests cover a round trip of each saved field, Clone
 * and Dispose on the photo and object lists, and the error IDs for a missing file, broken XML and
 * a null argument.
 */
using System;
using System.Drawing;
using System.IO;

using AppSetting;
using CommonLibrary;
using CommonLibrary.ObjectBase;
using CommonLibrary.Print;
using Xunit;

namespace AppSetting.Tests
{
    /// <summary>
    /// Settings (UserSetting.xml) のテスト。ApplicationData は一時フォルダを指す。
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly string home = Path.Combine(Path.GetTempPath(), "AppSettingTests." + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor changes the variable; if it was unset this is null, and
        /// passing null back in Dispose removes the variable again.
        /// </summary>
        private readonly string oldHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public SettingsTests()
        {
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldHome);
            // Recursive delete removes every folder and file that Save wrote below the temporary
            // home.
            Directory.Delete(home, true);
        }

        private string FilePath()
        {
            // Where the test expects Settings to write its file, relative to the temporary home;
            // the folder names are used as they stand.
            return Path.Combine(home, "SELNEVEL_IS", "Primaro", "UserSetting.xml");
        }

        [Fact]
        public void SaveThenLoadKeepsUserSettings()
        {
            Settings setting = new Settings();
            setting.printerName = "Printer A";
            setting.mainFormLocation = new Point(12, 34);
            setting.photoLoadPath = "/photos";
            setting.objectLoadPath = "/objects/in";
            setting.objectSavePath = "/objects/out";
            setting.designSize = DesignSize.DesignSize10X15;
            setting.userOffset = new PointF(1.5f, -2.5f);
            setting.designNo = 7;
            setting.photoList.Add(new PhotoBase { fileName = "a.jpg" });
            setting.photoList.Add(new PhotoBase { fileName = "b.jpg" });
            setting.objectList.Add(new ImageObjectsBase { fileName = "star.png" });

            Assert.Equal(ErrorID.NoError, Settings.Save(setting).errorID);
            Assert.True(File.Exists(FilePath()));

            Settings loaded;
            // Load reports its result through PriError and hands back the settings through the out
            // parameter.
            Assert.Equal(ErrorID.NoError, Settings.Load(out loaded).errorID);
            Assert.Equal("Printer A", loaded.printerName);
            Assert.Equal(new Point(12, 34), loaded.mainFormLocation);
            Assert.Equal("/photos", loaded.photoLoadPath);
            Assert.Equal("/objects/in", loaded.objectLoadPath);
            Assert.Equal("/objects/out", loaded.objectSavePath);
            Assert.Equal(DesignSize.DesignSize10X15, loaded.designSize);
            Assert.Equal(new PointF(1.5f, -2.5f), loaded.userOffset);
            Assert.Equal(7, loaded.designNo);
            // Order matters: the photo names must come back as a.jpg then b.jpg, the order they
            // were added.
            Assert.Equal(new[] { "a.jpg", "b.jpg" }, loaded.photoList.ConvertAll(p => p.fileName));
            Assert.Equal("star.png", Assert.Single(loaded.objectList).fileName);
            loaded.Dispose();
        }

        [Fact]
        public void CloneHasOwnListsAndDisposeReleasesImages()
        {
            Settings setting = new Settings();
            PhotoBase photo = new PhotoBase { image = new Bitmap(2, 2) };
            ImageObjectsBase obj = new ImageObjectsBase { image = new Bitmap(2, 2) };
            setting.photoList.Add(photo);
            setting.objectList.Add(obj);

            // The clone must get its own lists, so the Add and Clear below leave the originals at
            // one item each, while still sharing the same item objects.
            Settings clone = (Settings)setting.Clone();
            clone.photoList.Add(new PhotoBase());
            clone.objectList.Clear();
            Assert.Single(setting.photoList);
            Assert.Single(setting.objectList);
            Assert.Same(photo, clone.photoList[0]);

            // Because the items are shared, disposing the original also clears the images seen
            // through the clone.
            setting.Dispose();
            Assert.Null(photo.image);
            Assert.Null(obj.image);
        }

        [Fact]
        public void ErrorPathsGiveTheirErrorID()
        {
            // ファイルなし: 既定値と NoError
            Settings setting;
            Assert.Equal(ErrorID.NoError, Settings.Load(out setting).errorID);
            // With no file, Load still returns NoError and a usable object filled with defaults.
            Assert.Equal(Settings.DEFAULT_POSITION, setting.mainFormLocation);
            Assert.Equal(String.Empty, setting.printerName);

            // 壊れた XML: BadFile と既定値
            File.WriteAllText(FilePath(), "<Settings><printerName>x");
            // Truncated XML must give BadFile together with a default object, not partial data
            // such as printerName x.
            Assert.Equal(ErrorID.BadFile, Settings.Load(out setting).errorID);
            Assert.Equal(String.Empty, setting.printerName);
            Assert.Empty(setting.photoList);

            Assert.Equal(ErrorID.ArgNull, Settings.Save(null).errorID);
        }
    }
}
