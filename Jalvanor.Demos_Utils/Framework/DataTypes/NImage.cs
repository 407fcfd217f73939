using System.IO;
using System.Drawing;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// Klasse mit statischen Methoden für Image-Objekte
    /// </summary>
    /// <example>
    /// 'Anwendung wenn die Klasse NImage im Strukturraum liegt:
    ///  System.Drawing.Image img = NImage.ImageFromFile(sFilename);
    /// </example>
    public class NImage
    {
        #region construction and destruction

        /// <summary>
        /// Konstruktor, die Klasse bietet nur statische Methoden
        /// </summary>
        public NImage()
        { }

        #endregion

        #region statische Methoden 

        /// <summary>
        /// erstellt ein Img-Objekt direkt aus einer Datei ohne die Datei gleich geöffnet zu halten.
        /// </summary>
        /// <param name="Filename">die zu öffnende Datei</param>
        /// <returns>das <code>img</code>-Objekt</returns>
        public static Image ImageFromFile(string Filename)
        {
            Image img = null;
            FileStream fs = null;

            try
            {
                // The file is copied into memory and closed at once, so it is not locked
                // afterwards. Image.FromStream needs its stream for the image's whole lifetime,
                // which is why ms is left open.
                fs = new System.IO.FileStream(Filename, FileMode.Open, FileAccess.Read);
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                // CopyTo leaves the position at the end. Reading from there would find no image
                // data.
                ms.Position = 0;
                img = Image.FromStream(ms);
            }
            catch
            {
                // A missing file, missing access rights or unreadable image data all give null
                // instead of an exception.
                img = null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return img;
        }

        /// <summary>
        /// erstellt ein <code>Bitmap</code>-Objekt direkt aus einer Datei ohne die Datei gleich geöffnet zu halten.
        /// </summary>
        /// <param name="Filename">die zu öffnende Datei</param>
        /// <returns>das <code>Bitmap</code>-Objekt</returns>
        public static Bitmap BitmapFromFile(string Filename)
        {
            Bitmap img = null;
            FileStream fs = null;

            try
            {
                fs = new System.IO.FileStream(Filename, FileMode.Open, FileAccess.Read);
                MemoryStream ms = new MemoryStream();
                fs.CopyTo(ms);
                ms.Position = 0;
                // An image that is not a Bitmap, such as a metafile, gives null through the cast.
                img = Image.FromStream(ms) as Bitmap;
            }
            catch
            {
                img = null;
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return img;
        }
        #endregion // statische Methoden
    }
}
