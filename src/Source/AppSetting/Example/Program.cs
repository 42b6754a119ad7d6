/*
 * Stores a printer name and photo file names in the user settings, reads them back and prints
 * them, then loads the application settings, writes them back and prints a few values. Each Load
 * and Save prints the ErrorID it returned.
 */
using System;
using System.IO;
using System.Windows.Forms;

using AppSetting;
using CommonLibrary.ObjectBase;

namespace Example
{
    /// <summary>
    /// AppSetting の使用例
    /// </summary>
    public class Program
    {
        /// <summary>
        /// プリンタ名と写真ファイルをユーザー設定に保存して読み直し、アプリケーション設定を表示する
        /// </summary>
        public static int Main(string[] args)
        {
            // Needs the printer name plus at least one photo file; with fewer arguments it prints
            // usage and exits with 1.
            if (args.Length < 2)
            {
                Console.WriteLine("usage: mono Example.exe PRINTER_NAME PHOTO_FILE [PHOTO_FILE ...]");
                return 1;
            }

            // ユーザー設定 (UserSetting.xml)
            Settings setting;
            Console.WriteLine("Settings.Load: " + Settings.Load(out setting).errorID);
            setting.printerName = args[0];
            for (int i = 1; i < args.Length; i++)
            {
                // Appends to whatever list Load returned, so photos saved by earlier runs are kept
                // and printed too.
                setting.photoList.Add(new PhotoBase { fileName = args[i] });
            }
            Console.WriteLine("Settings.Save: " + Settings.Save(setting).errorID);

            Settings loaded;
            Console.WriteLine("Settings.Load: " + Settings.Load(out loaded).errorID);
            Console.WriteLine("printerName: " + loaded.printerName);
            foreach (PhotoBase photo in loaded.photoList)
            {
                Console.WriteLine("photo: " + photo.fileName);
            }
            // The saved and reloaded objects are separate, so each one is disposed.
            setting.Dispose();
            loaded.Dispose();

            // アプリケーション設定 (AppSetting.xml)
            ugSetting app;
            Console.WriteLine("ugSetting.Load: " + ugSetting.Load(out app).errorID);
            ugSetting.Save(app);
            Console.WriteLine("AppSetting.xml: " + Path.Combine(Application.StartupPath, "AppSetting.xml"));
            Console.WriteLine("productName: " + app.productName + ", stampMax: " + app.stampMax + ", textMax: " + app.textMax);
            app.Dispose();
            return 0;
        }
    }
}
