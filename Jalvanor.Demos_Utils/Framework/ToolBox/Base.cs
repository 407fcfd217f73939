using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Jalvanor.Demos_Utils.Framework.ToolBox
{
    /// <summary>
    /// Basic helper functions shared by the shell, the features and the demos:
    /// file dialogs, value formatting and XML (de)serialization of configuration objects.
    /// </summary>
    public static class Base
    {
        #region Files

        /// <summary>
        /// Returns the current date and time as text that can be used in a file name.
        /// </summary>
        public static string TimeStamp()
        {
            // The invariant culture and a fixed-width pattern give the same digits on every
            // machine, and the names sort chronologically.
            return DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Asks the user for a file to save to.
        /// </summary>
        /// <param name="Title">Title of the dialog.</param>
        /// <param name="DefaultName">Proposed file name.</param>
        /// <param name="Filter">File filter, e.g. "CSV-files (*.csv)|*.csv".</param>
        /// <returns>The selected path, empty if the user cancelled.</returns>
        public static string GetFileToSave(string Title, string DefaultName, string Filter)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Title;
                dialog.FileName = DefaultName;
                dialog.Filter = Filter;
                // The user is asked before an existing file is overwritten. AddExtension appends
                // the filter's extension when the user types none.
                dialog.OverwritePrompt = true;
                dialog.AddExtension = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks the user for a file to open.
        /// </summary>
        /// <param name="Title">Title of the dialog.</param>
        /// <param name="Filter">File filter, e.g. "XML-files (*.xml)|*.xml".</param>
        /// <returns>The selected path, empty if the user cancelled.</returns>
        public static string GetFileToOpen(string Title, string Filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = Title;
                dialog.Filter = Filter;
                dialog.CheckFileExists = true;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Asks the user for a file and writes the text into it.
        /// </summary>
        /// <returns>true if the text was written.</returns>
        public static bool StringToFile(string Text, string Title, string DefaultName, string Filter, ref Exception Error)
        {
            try
            {
                string fileName = GetFileToSave(Title, DefaultName, Filter);
                // A cancelled dialog returns false and leaves Error untouched, so false alone does
                // not mean an error happened.
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }
                // Encoding.UTF8 writes a byte order mark at the start of the file.
                File.WriteAllText(fileName, Text, Encoding.UTF8);
                return true;
            }
            catch (Exception e)
            {
                Error = e;
                return false;
            }
        }

        /// <summary>
        /// Returns the table as text: a line with the column names, then one line per row.
        /// </summary>
        public static string DataTableToString(DataTable Table, string Delimiter)
        {
            StringBuilder sb = new StringBuilder();
            List<string> fields = new List<string>();

            foreach (DataColumn column in Table.Columns)
            {
                fields.Add(column.ColumnName);
            }
            sb.AppendLine(string.Join(Delimiter, fields.ToArray()));

            foreach (DataRow row in Table.Rows)
            {
                fields.Clear();
                foreach (object item in row.ItemArray)
                {
                    // Values use the invariant culture, so decimals always use '.'. DBNull becomes
                    // an empty field. Values are not quoted, so a value that contains Delimiter
                    // shifts the columns.
                    fields.Add(Convert.ToString(item, CultureInfo.InvariantCulture));
                }
                sb.AppendLine(string.Join(Delimiter, fields.ToArray()));
            }
            return sb.ToString();
        }

        #endregion Files

        #region Text

        /// <summary>
        /// Splits a device response at each ',' that is not inside double quotes.
        /// </summary>
        public static List<string> Split(string Text)
        {
            List<string> result = new List<string>();
            bool inQuotes = false;
            int start = 0;

            for (int i = 0; i < Text.Length; i++)
            {
                // Quotes only toggle the state and stay in the field. For example, a,"b,c",d gives
                // a / "b,c" / d.
                if (Text[i] == '"')
                {
                    inQuotes = !inQuotes;
                }
                else if (!inQuotes && Text[i] == ',')
                {
                    result.Add(Text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            // A trailing comma adds no empty last field, so "a," gives one field. Empty text gives
            // an empty list, and a leading comma gives an empty first field.
            if (start < Text.Length)
            {
                result.Add(Text.Substring(start));
            }
            return result;
        }

        #endregion Text

        #region Value formatting

        /// <summary>
        /// Formats seconds with a scaled unit (s, ms, µs, ns).
        /// </summary>
        /// <param name="Seconds">The time in seconds.</param>
        /// <param name="NFI">Number format (decimal digits and separators).</param>
        /// <param name="RemoveTrailingZeros">true to cut trailing zeros of the decimals.</param>
        /// <param name="OmitUnit">true to return the scaled number only.</param>
        /// <param name="Result">The formatted time.</param>
        public static bool TryParseSecondsToTimeString(double Seconds, NumberFormatInfo NFI, bool RemoveTrailingZeros, bool OmitUnit, out string Result)
        {
            string[] units = new string[] { "s", "ms", "µs", "ns" };
            Result = string.Empty;
            try
            {
                int exponent = 0;
                // Zero skips Log10, which would return negative infinity.
                if (Seconds != 0)
                {
                    // The value is divided into groups of three decades and clamped to s..ns. For
                    // example, 0.0025 gives Log10 -2.6, /3 -0.87, floor -1, which is 2.5 ms.
                    // Values of 1 s and above stay in s, and values below 1 ns stay in ns.
                    exponent = (int)Math.Floor(Math.Log10(Math.Abs(Seconds)) / 3.0);
                    exponent = Math.Max(-3, Math.Min(0, exponent));
                }
                Result = FormatNumber(Seconds / Math.Pow(1000, exponent), NFI, RemoveTrailingZeros);
                if (!OmitUnit)
                {
                    // The clamp keeps -exponent within 0..3, the bounds of units.
                    Result += " " + units[-exponent];
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Formats a frequency with a scaled unit (Hz, kHz, MHz, GHz).
        /// </summary>
        /// <param name="Value">The frequency in Hz.</param>
        /// <param name="NFI">Number format (decimal digits and separators).</param>
        /// <param name="RemoveTrailingZeros">true to cut trailing zeros of the decimals.</param>
        /// <param name="Result">The formatted frequency.</param>
        public static bool TryParseDoubleToHz(double Value, NumberFormatInfo NFI, bool RemoveTrailingZeros, out string Result)
        {
            Result = string.Empty;
            // For example, 2.5e6 gets ("M", 1e6) and, with two decimals, becomes "2.50 MHz". Below
            // 1000 the prefix is empty, which gives "500.00 Hz".
            KeyValuePair<string, double> prefix = GetUnitFactorAndPrefix(Value);
            if (TryParseUnitValueToString(Value, prefix, NFI, RemoveTrailingZeros, true, out Result))
            {
                Result += "Hz";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the unit prefix ("", "k", "M", "G") and its factor that suit the magnitude of the value.
        /// </summary>
        public static KeyValuePair<string, double> GetUnitFactorAndPrefix(double Value)
        {
            // Only magnitudes of 1000 and above get a prefix. Fractions and negative values below
            // that stay unscaled.
            double abs = Math.Abs(Value);
            if (abs >= 1e9)
            {
                return new KeyValuePair<string, double>("G", 1e9);
            }
            if (abs >= 1e6)
            {
                return new KeyValuePair<string, double>("M", 1e6);
            }
            if (abs >= 1e3)
            {
                return new KeyValuePair<string, double>("k", 1e3);
            }
            return new KeyValuePair<string, double>("", 1.0);
        }

        /// <summary>
        /// Formats a value divided by the factor of the prefix.
        /// </summary>
        /// <param name="Value">The value in the base unit.</param>
        /// <param name="PrefixFactor">Prefix and factor, see <see cref="GetUnitFactorAndPrefix"/>.</param>
        /// <param name="NFI">Number format (decimal digits and separators).</param>
        /// <param name="RemoveTrailingZeros">true to cut trailing zeros of the decimals.</param>
        /// <param name="AppendPrefix">true to append a space and the prefix.</param>
        /// <param name="Result">The formatted value.</param>
        public static bool TryParseUnitValueToString(double Value, KeyValuePair<string, double> PrefixFactor, NumberFormatInfo NFI, bool RemoveTrailingZeros, bool AppendPrefix, out string Result)
        {
            Result = string.Empty;
            try
            {
                Result = FormatNumber(Value / PrefixFactor.Value, NFI, RemoveTrailingZeros);
                if (AppendPrefix)
                {
                    Result += " " + PrefixFactor.Key;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string FormatNumber(double Value, NumberFormatInfo NFI, bool RemoveTrailingZeros)
        {
            NumberFormatInfo nfi = NFI ?? NumberFormatInfo.CurrentInfo;
            // "N" adds group separators and NumberDecimalDigits decimals. For example, 1234.5 with
            // two decimals gives "1 234.50", which trims to "1 234.5". 2.00 trims to "2".
            string text = Value.ToString("N", nfi);
            if (RemoveTrailingZeros && nfi.NumberDecimalDigits > 0 && text.Contains(nfi.NumberDecimalSeparator))
            {
                text = text.TrimEnd('0');
                // This cuts the separator left behind once all decimals were zeros.
                if (text.EndsWith(nfi.NumberDecimalSeparator))
                {
                    text = text.Substring(0, text.Length - nfi.NumberDecimalSeparator.Length);
                }
            }
            return text;
        }

        #endregion Value formatting

        #region XML

        /// <summary>
        /// Serializes the object (by its runtime type) into the open element of the writer, without XML declaration.
        /// </summary>
        public static bool TryWriteObjectToXmlTxtWriter(XmlTextWriter Writer, object Data, ref Exception Error)
        {
            try
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // The empty prefix mapping suppresses the xsi and xsd namespace declarations on
                // the root element.
                namespaces.Add(string.Empty, string.Empty);
                // A null Data throws here, and the exception ends up in Error.
                new XmlSerializer(Data.GetType()).Serialize(Writer, Data, namespaces);
                return true;
            }
            catch (Exception e)
            {
                Error = e;
                return false;
            }
        }

        /// <summary>
        /// Deserializes the object that <see cref="TryWriteObjectToXmlTxtWriter"/> wrote into this node.
        /// On failure the caller's object stays as it was.
        /// </summary>
        public static bool TryParseXmlNodeToObject<T>(XmlNode Node, out T Data, ref Exception Error)
        {
            // InnerXml is the element that the writer put inside this node.
            return TryParseXmlStringToObject<T>(Node.InnerXml, out Data, ref Error);
        }

        /// <summary>
        /// Deserializes an object of type T from XML text. On failure the caller's object stays as it was.
        /// </summary>
        public static bool TryParseXmlStringToObject<T>(string Xml, out T Data, ref Exception Error)
        {
            object obj;
            System.Runtime.CompilerServices.Unsafe.SkipInit(out Data);
            if (TryParseXmlStringToObject(Xml, out obj, typeof(T), ref Error))
            {
                Data = (T)obj;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deserializes an object of the given type from XML text.
        /// </summary>
        public static bool TryParseXmlStringToObject(string Xml, out object Data, Type DataType, ref Exception Error)
        {
            Data = null;
            try
            {
                using (StringReader reader = new StringReader(Xml))
                {
                    Data = new XmlSerializer(DataType).Deserialize(reader);
                }
                // A null result counts as failure, but Error is left unchanged in that case.
                return Data != null;
            }
            catch (Exception e)
            {
                Error = e;
                return false;
            }
        }

        #endregion XML
    }
}
