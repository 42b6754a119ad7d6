/*
 * Pairs a cursor file name, which XML serialization keeps, with a loaded Cursor it skips; Dispose
 * frees the cursor and sets it to null, so a second call does nothing.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CommonLibrary
{
    /// <summary>
    /// マウスカーソル情報（ペン・消しゴムの種類ごと）
    /// </summary>
    public class PenItem : IDisposable
    {
        public string fileName = String.Empty;  // カーソルファイル名

        [XmlIgnore]
        public Cursor cursor;                   // 保持しているカーソル

        /// <summary>
        /// カーソルを解放する
        /// </summary>
        public void Dispose()
        {
            if (cursor != null)
            {
                cursor.Dispose();
                cursor = null;
            }
        }
    }
}
