/*
 * Holds application-wide options read from an XML file in the folder of the running executable:
 * the image-file version range, stamp and text limits and sizes, four five-step size tables, icon
 * size, pen and eraser cursor lists and a list of layers. Fields carry defaults in initializers
 * and the constructor, so XmlSerializer only overrides what the file contains. Load follows the
 * same flow as Settings.Load, while Save writes only when no file exists yet, so this class never
 * replaces an existing file. Clone and Dispose deal with the list fields.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using CommonLibrary;   // 20090605 is07

namespace AppSetting
{
    /// <summary>
    /// シリアライズする設定クラス
    /// </summary>
    public class ugSetting : ICloneable, IDisposable
    {
        /// <summary>
        /// Resolved against the executable's folder, not a per-user folder, so every user of the
        /// same installation reads one file.
        /// </summary>
        private const string FILE_NAME = "AppSetting.xml";

        public uint    appID = 2;                   // Primaro用
        public string  productName = "Primaro";

        /// <summary>
        /// Each minimum and maximum pair defaults to equal values, so the range holds a single
        /// version unless the file sets others.
        /// </summary>
        public uint    supportMinorVersionMin = 0;      // サポートしているイメージファイルのマイナー バージョン(最小)
        public uint    supportMinorVersionMax = 0;      // サポートしているイメージファイルのマイナー バージョン(最大)
        public uint    supportMajorVersionMin = 4;      // サポートしているイメージファイルのメジャー　バージョン(最小)
        public uint    supportMajorVersionMax = 4;      // サポートしているイメージファイルメジャー　バージョン(最大)

        public int     defaultWorkAreaSize = 600;       // 新規作成時のデフォルトサイズ

        /// <summary>
        /// The defaults keep the order min &lt;= S &lt;= M &lt;= L &lt;= max, that is 4 &lt;= 10
        /// &lt;= 20 &lt;= 30 &lt;= 100; values loaded from a file can break this order, since
        /// nothing in this class checks it.
        /// </summary>
        public int     stampSizeMax = 100;              // 最大スタンプサイズ
        public int     stampSizeL = 30;                 // 大スタンプサイズ
        public int     stampSizeM = 20;                 // 中スタンプサイズ
        public int     stampSizeS = 10;                 // 小スタンプサイズ
        public int     stampSizeMin = 4;                // 最小スタンプサイズ
        public int     stampSizeStep = 1;               // マウスホイール単位
        /// <summary>
        /// No initializer, so stampID starts at 0 while textID starts at 1.
        /// </summary>
        public int     stampID;                         // スタンプID
        public int     textID = 1;                      // テキストID

        public int     stampMax = 50;                   // 配置できるスタンプの最大数
        public int     textMax = 50;                    // 描画できるテキストの最大数
        public uint    undoMaxBuffer = 64;              // 配置の取消し最大数
        
        public int     neonInAlpha = 255;               // 0-255
        public int     neonOutAlpha = 0;                // 0-255

        /// <summary>
        /// Each of the four groups below holds five integers rising from step 1 to step 5; only
        /// these integers are stored and serialized.
        /// </summary>
        public int     corocoroSize1 = 10;              // コロコロ 最小 0.5
        public int     corocoroSize2 = 30;              // コロコロ 小 1.0
        public int     corocoroSize3 = 50;              // コロコロ 中 1.5
        public int     corocoroSize4 = 70;              // コロコロ 大 2.0
        public int     corocoroSize5 = 90;              // コロコロ 最大 2.5

        public int     neonSize1 = 4;                   // ネオン 最小 0.5
        public int     neonSize2 = 8;                   // ネオン 小 1.0
        public int     neonSize3 = 16;                  // ネオン 中 1.5
        public int     neonSize4 = 32;                  // ネオン 大 2.0
        public int     neonSize5 = 48;                  // ネオン 最大 2.5

        public int     markerSize1 = 4;                 // マーカー 最小 0.5
        public int     markerSize2 = 8;                 // マーカー 小 1.0
        public int     markerSize3 = 16;                // マーカー 中 1.5
        public int     markerSize4 = 32;                // マーカー 大 2.0
        public int     markerSize5 = 48;                // マーカー 最大 2.5

        public int     edgeSize1 = 4;                   // エッジ 最小 0.5
        public int     edgeSize2 = 8;                   // エッジ 小 1.0
        public int     edgeSize3 = 16;                  // エッジ 中 1.5
        public int     edgeSize4 = 32;                  // エッジ 大 2.0
        public int     edgeSize5 = 48;                  // エッジ 最大 2.5

        public Size    iconSize = new Size(16, 16);     // アイコンのサイズ

        public string  version3text = "---- Version3 素材 ----";    // Version3 素材

        /// <summary>
        /// Each element is written as an item named after the given type. The constructor creates
        /// all three lists empty, so their contents come only from the file.
        /// </summary>
        [XmlArrayItem(typeof(PenItem))]
        public List<PenItem> penKind;      // マウスカーソル情報（ペン）
        [XmlArrayItem(typeof(PenItem))]
        public List<PenItem> eraserKind;   // マウスカーソル情報（消しゴム）

        // レイヤー情報の格納用、レイヤーカウントでアクセスする
        [XmlArrayItem(typeof(ObjectLayerBase))]
        public List<ObjectLayerBase> layerList; //レイヤリストを追記

        public bool    continuallyStamp = false;        // 連続スタンプをするかどうか
        

        public bool    debugBoot = false;               // デバッグ的操作、Toolslogin用

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ugSetting()
        {
            // XmlSerializer runs this constructor before reading, so a file without these list
            // elements still yields non-null, empty lists.
            layerList = new List<ObjectLayerBase>();    // レイヤリストを作成

            penKind = new List<PenItem>();       // マウスカーソル情報（ペン）
            eraserKind = new List<PenItem>();    // マウスカーソル情報（消しゴム）
        }

        /// <summary>
        /// ファイルのフルパスを取得
        /// </summary>
        /// <returns></returns>
        private static string GetPath()
        {
            // The executable's folder already exists, so unlike the per-user path in Settings no
            // directories are created here.
            string path = Application.StartupPath;   // 20090605 is07
            path = System.IO.Path.Combine(path, FILE_NAME);
            return path;
        }

        /// <summary>
        /// ロード
        /// </summary>
        public static PriError Load(out ugSetting setting)
        {
            // A missing file gives defaults with NoError, unreadable or DTD-bearing content gives
            // defaults with BadFile, and a failure opening an existing file reaches the caller.
            ErrorID err = ErrorID.LoadFailed;
            setting = null;

            string path = GetPath();

            if (File.Exists(path))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ugSetting));
                if (serializer != null)
                {
                    TextReader reader = new StreamReader(path, Encoding.GetEncoding("utf-8"));

                    try
                    {
                        setting = (ugSetting)serializer.Deserialize(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                        err = ErrorID.NoError;
                    }
                    catch
                    {
                        // Whatever went wrong, setting ends as a fresh default instance, so
                        // callers never handle null from this branch.
                        err = ErrorID.BadFile;
                        if (setting != null) {
                            setting.Dispose();                         //20090605 is07
                        }
                        setting = new ugSetting();
                    }
                    finally
                    {
                        reader.Close();
                    }
                }
            }
            else
            {
                setting = new ugSetting();
                err = ErrorID.NoError;
            }

            return new PriError(err);
        }

        /// <summary>
        /// セーブ
        /// </summary>
        public static PriError Save(ugSetting setting)
        {
            // A null argument gives ArgNull. For a non-null argument err stays LoadFailed when the
            // file already exists, because the write below is skipped.
            ErrorID err = ErrorID.ArgNull;

            if ( setting != null ) {
                err = ErrorID.LoadFailed;

                string path = GetPath();

                // Writes only when the file is absent, so run-time changes never replace an
                // existing file; after the first successful save, later calls return LoadFailed
                // without touching the disk.
                if (!File.Exists(path))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ugSetting));
                    if (serializer != null)
                    {
                        // The check above means the file is new here. Opening is outside the try,
                        // so errors creating it reach the caller.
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
                            // Close errors are ignored so that Dispose still runs.
                            try {
                                writer.Close();
                            } catch {}
                            writer.Dispose();
                        }
                    }
								
                }
            }
            return new PriError(err);
        }

        #region ICloneable メンバ
        /// <summary>
        /// MemberwiseClone shares every reference field; penKind and layerList then get new List
        /// instances with the same elements, so list edits in the copy stay local while the
        /// elements and the other reference fields remain shared with the original.
        /// </summary>
        public object Clone()
        {
            ugSetting instance = (ugSetting)this.MemberwiseClone();
            instance.penKind = new List<PenItem>(this.penKind);
            instance.layerList = new List<ObjectLayerBase>(this.layerList); // レイヤリストの設定

            return instance;
        }
        #endregion ICloneable メンバ

        #region IDisposable メンバ
        /// <summary>
        /// Disposableの実装
        /// </summary>
        public void Dispose()
        {
            // Only penKind is handled: each item is disposed and the list emptied, so a second
            // call finds nothing left. Because Clone shares items, disposing a clone also disposes
            // the original's pen items.
            if (this.penKind != null)
            {
                foreach (PenItem item in this.penKind)
                {
                    item.Dispose();
                }
                this.penKind.Clear();
            }
        }
        #endregion IDisposable メンバ
    }

    /// <summary>
    /// サイズ保持用のレイヤクラス LayerID= 1,2,... でレイヤの配置順を表す。
    /// </summary>
    [Serializable]
    public class ObjectLayerBase
    {
        /// <summary>
        /// objectType defaults to ObjectType.Object when a file leaves it out; XmlSerializer writes
        /// both public fields as elements inside each layerList item.
        /// </summary>
        public int LayerID;
        public ObjectType objectType = ObjectType.Object;
    }
}
