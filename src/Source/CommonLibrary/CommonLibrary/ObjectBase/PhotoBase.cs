/*
 * Pairs a photo's file name, which XML serialization keeps, with a loaded image it skips; Dispose
 * frees the image and sets it to null, so a second call does nothing.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace CommonLibrary.ObjectBase
{
    /// <summary>
    /// ユーザーが作業する写真
    /// </summary>
    public class PhotoBase : IDisposable
    {
        public string fileName = String.Empty;  // 元のファイル名

        [XmlIgnore]
        public Image image;                     // 保持しているイメージ

        /// <summary>
        /// イメージを解放する
        /// </summary>
        public void Dispose()
        {
            if (image != null)
            {
                image.Dispose();
                image = null;
            }
        }
    }
}
