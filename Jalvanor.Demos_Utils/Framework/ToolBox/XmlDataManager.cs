using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Jalvanor.Demos_Utils.Framework.DataTypes;

namespace Jalvanor.Demos_Utils.Framework.ToolBox
{
    /// <summary>
    /// Keeps a settings object in an XML file: a comment, then a root element that carries the
    /// file version and holds the serialized object. Problems are reported through <see cref="Message"/>.
    /// </summary>
    /// <typeparam name="T">Type of the settings object (XML serializable).</typeparam>
    public class XmlDataManager<T> where T : class, new()
    {
        #region Private Variables
        private IWin32Window m_Owner;
        private string m_Title = string.Empty;
        private T m_Data;
        private Exception m_Error;
        #endregion

        /// <summary>
        /// Creates the data manager of a window; it holds no data until <see cref="LoadData"/> or <see cref="DefaultData"/>.
        /// </summary>
        /// <param name="Owner">The window the settings belong to.</param>
        public XmlDataManager(IWin32Window Owner)
        {
            m_Owner = Owner;
        }

        #region Events
        /// <summary>
        /// Occurs when loading or saving the file fails.
        /// </summary>
        public event MessageEventHandler Message;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the version written into the file.
        /// </summary>
        public JalvanorVersion FileVersion { get; set; }

        /// <summary>
        /// Gets or sets the path of the file.
        /// </summary>
        public string FullFileName { get; set; }

        /// <summary>
        /// Gets or sets the comment written at the top of the file.
        /// </summary>
        public string FileComment { get; set; }

        /// <summary>
        /// Gets the settings object (null until loaded or defaulted).
        /// </summary>
        public T Data
        {
            get { return m_Data; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Takes the title the messages name from the owner window's text.
        /// </summary>
        public void AutoSetTitle()
        {
            Control owner = m_Owner as Control;
            // If the owner is not a Control (for example a bare window handle), the application's
            // product name is used instead.
            m_Title = (owner != null) ? owner.Text : Application.ProductName;
        }

        /// <summary>
        /// Reads the settings object from the file.
        /// </summary>
        /// <param name="Silent">true: a failure is not reported through <see cref="Message"/>.</param>
        /// <returns>true if the data was read; otherwise the data stays as it was.</returns>
        public bool LoadData(bool Silent)
        {
            Exception error = null;
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(FullFileName);
                T data;
                // The root element is handed to the parser, so the object is read from inside the
                // element that SaveData names "configuration". On false, error is whatever the
                // parser put there and may still be null.
                if (Base.TryParseXmlNodeToObject<T>(document.DocumentElement, out data, ref error))
                {
                    m_Data = data;
                    return true;
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            // Reached only on failure, so m_Data keeps its previous value. When no exception is
            // known, the message ends after the file name.
            m_Error = new Exception(m_Title + ": the settings file '" + FullFileName + "' could not be read. "
                + ((error != null) ? error.Message : string.Empty), error);
            // Silent suppresses only the event; m_Error is still replaced.
            if (!Silent)
            {
                OnMessage(m_Error);
            }
            return false;
        }

        /// <summary>
        /// Writes the settings object to the file.
        /// </summary>
        /// <returns>true if the file was written.</returns>
        public bool SaveData()
        {
            Exception error = null;
            try
            {
                // Opening the writer creates or overwrites the file before anything is serialized.
                using (XmlTextWriter writer = new XmlTextWriter(FullFileName, Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    // The true argument writes standalone="yes" into the XML declaration.
                    writer.WriteStartDocument(true);
                    if (!string.IsNullOrEmpty(FileComment))
                    {
                        writer.WriteComment(FileComment);
                    }
                    writer.WriteStartElement("configuration");
                    if (FileVersion != null)
                    {
                        writer.WriteAttributeString("Version", FileVersion.ToString());
                    }
                    if (Base.TryWriteObjectToXmlTxtWriter(writer, m_Data, ref error))
                    {
                        writer.WriteEndElement();
                        // Leaving the using block disposes the writer, which closes the file and
                        // ends the document.
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            m_Error = new Exception(m_Title + ": the settings file '" + FullFileName + "' could not be written. "
                + ((error != null) ? error.Message : string.Empty), error);
            // Unlike LoadData, a write failure is always reported.
            OnMessage(m_Error);
            return false;
        }

        /// <summary>
        /// Replaces the data by a new object with its default values.
        /// </summary>
        public void DefaultData()
        {
            // The new() constraint on T makes this possible; any earlier data object is discarded,
            // not reset.
            m_Data = new T();
        }

        /// <summary>
        /// Forgets the last error.
        /// </summary>
        public void ClearError()
        {
            m_Error = null;
        }
        #endregion

        #region Private Methods
        private void OnMessage(Exception Error)
        {
            if (Message != null)
            {
                Message(this, new MessageEventArgs(Error));
            }
        }
        #endregion
    }
}
