/*
 * Holds the per-user state kept between runs (photo and object lists, working state, last window
 * position, printer, folders, design size and printer offset) and moves it to and from an XML file
 * with XmlSerializer. Load and Save are static and find the file through GetPath, which builds a
 * path under the user's application data folder and creates the folders on the way. When Load
 * completes, it hands back an instance: a missing or unreadable file yields fresh defaults, and
 * the returned PriError says which case happened.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CommonLibrary;
using CommonLibrary.Print;

using PhotoBase = CommonLibrary.ObjectBase.PhotoBase;          // 20090605 is07
using ImageObjectsBase = CommonLibrary.ObjectBase.ImageObjectsBase;

namespace AppSetting
{
    /// <summary>
    /// 設定クラス
    /// </summary>
    public class Settings : ICloneable, IDisposable
    {
        /// <summary>
        /// Static, so XmlSerializer neither writes nor reads it. The constructor copies it into
        /// mainFormLocation, so a location that never came from the file is this point rather than
        /// Point.Empty.
        /// </summary>
        public static Point DEFAULT_POSITION = new Point(-5000, -5000); // null は使えない。

        private const string FILE_NAME = "UserSetting.xml";

        // シリアライズ可能に工夫が必要
        // 配列じゃないといけないらしい
        [XmlArrayItem(typeof(PhotoBase))]
        public List<PhotoBase> photoList;

        /// <summary>
        /// Both lists start empty in the constructor, so after Load they hold only items found in
        /// the file, each written as an element named after the given type.
        /// </summary>
        [XmlArrayItem(typeof(ImageObjectsBase))]
        public List<ImageObjectsBase> objectList;

        /// <summary>
        /// Created in the constructor, so it is never null unless a file sets it so; Load replaces
        /// it when the file has one.
        /// </summary>
        public WorkingState    working;
        public int             designNo;

        public Point mainFormLocation = Point.Empty;                                             // ユーザーが最後に使用していたウィンドウの位置
        public string printerName     = String.Empty;                                            // ユーザーが最後に使用していたプリンタ
        /// <summary>
        /// The three folder paths start at the user's Pictures folder for every new instance; Load
        /// overwrites them with saved values when present.
        /// </summary>
        public string photoLoadPath   = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        public string objectLoadPath  = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        public string objectSavePath  = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        public DesignSize designSize  = DesignSize.DesignSize10X15;                              // ユーザーが最後に使用していたデザインサイズ
        public PointF userOffset = PointF.Empty;                                                 //プリンタプロファイル

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Settings()
        {
            // Set default
            mainFormLocation = DEFAULT_POSITION;

            // XmlSerializer runs this constructor before reading, so any field missing from the
            // XML keeps the value set here or in its initializer.
            photoList  = new List<PhotoBase>();
            objectList = new List<ImageObjectsBase>();

            working = new WorkingState();
        }

        /// <summary>
        /// ファイルのフルパスを取得
        /// </summary>
        /// <returns></returns>
        private static string GetPath()
        {
            // CreateDirectory does nothing for a folder that already exists, so each call makes
            // sure the nested folder is there before the file name is appended.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);    // 各ユーザーのアプリケーション設定が保存されているディレクトリパス

            // Exceptions are swallowed, so the result is whatever was built when one occurred. For
            // example, if the first CreateDirectory throws, the path has the first folder but no
            // file name.
            try
            {
                path = Path.Combine(path, "SELNEVEL_IS");          // パスを結合
                System.IO.Directory.CreateDirectory(path);      // ディレクトリの作成
                path = Path.Combine(path, "Primaro");           // パスを結合
                System.IO.Directory.CreateDirectory(path);      // ディレクトリの作成
                path = Path.Combine(path, FILE_NAME);           // ファイルのフルパスを結合し、作成する場所も作成完了
            }
            catch
            {
            }

            return path;
        }

        /// <summary>
        /// ロード
        /// </summary>
        public static PriError Load(out Settings setting)
        {
            ErrorID err = ErrorID.LoadFailed;
            setting = null;

            string path = GetPath();

            // A missing file is not an error: defaults come back with NoError.
            if (File.Exists(path))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                if (serializer != null)
                {
                    // Opened outside the try, so a failure to open an existing file reaches the
                    // caller instead of becoming BadFile.
                    TextReader reader = new StreamReader(path, Encoding.GetEncoding("utf-8"));
                    try
                    {
                        // DtdProcessing.Prohibit makes the reader throw on any DOCTYPE, which ends
                        // in the catch like any malformed or mismatched content.
                        setting = (Settings)serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                        err = ErrorID.NoError;
                    }
                    catch
                    {
                        // The caller still gets a usable default instance; BadFile tells it the
                        // saved values were dropped.
                        err = ErrorID.BadFile;
                        if (setting != null)
                        {
                            setting.Dispose(); 
                        }
                        setting = new Settings();
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            else
            {
                setting = new Settings();
                err = ErrorID.NoError;
            }

            return new PriError(err);
        }

        /// <summary>
        /// セーブ
        /// </summary>
        public static PriError Save(Settings setting)
        {
            // ArgNull only for a null argument; otherwise NoError or SaveFailed.
            ErrorID err = ErrorID.ArgNull;

            if (setting != null)
            {
                err = ErrorID.LoadFailed;

                string path = GetPath();

                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                if (serializer != null)
                {
                    // Append false truncates any existing file, so each save replaces it whole.
                    // Opening is outside the try, so errors creating the file reach the caller.
                    TextWriter writer = new StreamWriter(path, false, Encoding.GetEncoding("utf-8"));
                    try
                    {
                        serializer.Serialize(writer, setting);
                        err = ErrorID.NoError;

                    }
                    catch
                    {
                        err = ErrorID.SaveFailed;
                    }
                    finally
                    {
                        // Close errors are ignored so that Dispose still runs and the method still
                        // returns.
                        try
                        {
                            writer.Close();
                        }
                        catch { }
                        writer.Dispose();
                    }
                }
            }
            return new PriError(err);
        }

        #region ICloneable メンバ
        /// <summary>
        /// MemberwiseClone copies every field as is; only the two lists get new List instances, so
        /// adding or removing items in the copy leaves the original's lists alone. The items are
        /// shared, so disposing one instance disposes items the other still holds.
        /// </summary>
        public object Clone()
        {
            Settings inst = (Settings)this.MemberwiseClone();
            inst.photoList = new List<PhotoBase>(this.photoList);
            inst.objectList = new List<ImageObjectsBase>(this.objectList);
            return inst;
        }
        #endregion ICloneable メンバ

        #region IDisposable メンバ
        /// <summary>
        /// Disposes every non-null item in both lists but leaves them in the lists. Load calls it
        /// before replacing an instance it discards.
        /// </summary>
        public void Dispose()
        {
            if (photoList != null)
            {
                foreach (PhotoBase item in photoList)
                {
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }
            }

            if (objectList != null)
            {
                foreach (ImageObjectsBase item in objectList)
                {
                    if (item != null)
                    {
                        item.Dispose();
                    }
                }
            }
        }
        #endregion IDisposable メンバ
    }
}
