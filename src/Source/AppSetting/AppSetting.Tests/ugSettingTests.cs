/*
 * Tests ugSetting, which these tests expect to read and write AppSetting.xml in the program's
 * start-up folder. Every test begins and ends by deleting that file, so no test sees one left by
 * another run. The tests cover a round trip, Clone and Dispose on the pen and layer lists, and the
 * error paths.
 */
using System;
using System.IO;
using System.Windows.Forms;

using AppSetting;
using CommonLibrary;
using Xunit;

namespace AppSetting.Tests
{
    /// <summary>
    /// ugSetting (プログラムの横の AppSetting.xml) のテスト。書いたファイルは消す。
    /// </summary>
    public class ugSettingTests : IDisposable
    {
        private readonly string path = Path.Combine(Application.StartupPath, "AppSetting.xml");

        public ugSettingTests()
        {
            // File.Delete does nothing when the file is missing, so a clean folder needs no check
            // first.
            File.Delete(path);
        }

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void SaveWritesFileThatLoadReads()
        {
            ugSetting setting = new ugSetting();
            setting.stampMax = 12;
            setting.layerList.Add(new ObjectLayerBase { LayerID = 2 });
            setting.penKind.Add(new PenItem { fileName = "pen.cur" });

            Assert.Equal(ErrorID.NoError, ugSetting.Save(setting).errorID);
            Assert.True(File.Exists(path));

            ugSetting loaded;
            Assert.Equal(ErrorID.NoError, ugSetting.Load(out loaded).errorID);
            Assert.Equal(12, loaded.stampMax);
            ObjectLayerBase layer = Assert.Single(loaded.layerList);
            Assert.Equal(2, layer.LayerID);
            // objectType is never set here, so it comes back as Object, the enum's only member and
            // default value.
            Assert.Equal(ObjectType.Object, layer.objectType);
            Assert.Equal("pen.cur", Assert.Single(loaded.penKind).fileName);
        }

        [Fact]
        public void CloneCopiesListsAndDisposeReleasesPens()
        {
            ugSetting setting = new ugSetting();
            PenItem pen = new PenItem { cursor = new Cursor(IntPtr.Zero) };
            setting.penKind.Add(pen);
            setting.layerList.Add(new ObjectLayerBase { LayerID = 1 });

            ugSetting clone = (ugSetting)setting.Clone();
            Assert.NotSame(setting.penKind, clone.penKind);
            Assert.NotSame(setting.layerList, clone.layerList);
            Assert.Same(pen, Assert.Single(clone.penKind));
            Assert.Equal(1, Assert.Single(clone.layerList).LayerID);

            // Dispose frees each pen's cursor and empties the original's list; the clone's
            // separate list still holds the shared pen, now without a cursor.
            setting.Dispose();
            Assert.Null(pen.cursor);
            Assert.Empty(setting.penKind);
            Assert.Single(clone.penKind);
        }

        [Fact]
        public void ErrorPathsGiveTheirErrorID()
        {
            // ファイルなし: 既定値と NoError
            ugSetting setting;
            Assert.Equal(ErrorID.NoError, ugSetting.Load(out setting).errorID);
            Assert.Equal("Primaro", setting.productName);

            // 壊れた XML: BadFile と既定値。既存のファイルは Save で変わらない
            File.WriteAllText(path, "<ugSetting><stampMax>1");
            Assert.Equal(ErrorID.BadFile, ugSetting.Load(out setting).errorID);
            // 50 is the default stampMax, showing that the broken file's value 1 was not applied.
            Assert.Equal(50, setting.stampMax);
            setting.stampMax = 3;
            // After a BadFile load, Save must leave the existing file exactly as it was.
            ugSetting.Save(setting);
            Assert.Equal("<ugSetting><stampMax>1", File.ReadAllText(path));

            Assert.Equal(ErrorID.ArgNull, ugSetting.Save(null).errorID);
        }
    }
}
