using System;
using System.Collections.Generic;
using System.Text;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// Liste von <see cref="CheckedText"/>-Elementen
    /// </summary>
    public class CheckedTextList
    {
        #region private fields
        /// <summary>
        /// Elemente
        /// </summary>
        private List<CheckedText> m_Items = new List<CheckedText>();
        #endregion

        #region construction / destruction
        public CheckedTextList()
        {
        }
        /// <param name="ObjectToCopy">Object das kopiert werden soll</param>
        public CheckedTextList(CheckedTextList ObjectToCopy)
        {
            // Deep copy: every element is cloned, so marking items in the copy does not affect the
            // source list. ObjectToCopy must not be null.
            for (int i = 0; i < ObjectToCopy.Count; i++)
            {
                m_Items.Add(new CheckedText(ObjectToCopy[i]));
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Zugriff auf interne Liste
        /// </summary>
        public List<CheckedText> Items
        {
            // Returns the live internal list, not a copy, so adding or removing through it changes
            // this instance.
            get { return m_Items; }
        }
        /// <summary>
        /// Direktzugriff auf Element
        /// </summary>
        /// <param name="Index">Index in der Liste</param>
        /// <returns>das <see cref="CheckedText"/>-Element</returns>
        public CheckedText this[int Index]
        {
            get { return m_Items[Index]; }
        }
        /// <summary>
        /// Nur markierte Elemente (die Texte) als <see cref="List(string)"/>
        /// </summary>
        public List<string> CheckedItems
        {
            get 
            {
                // A new list is built on every read. It keeps element order and is empty when
                // nothing is checked.
                List<string> Result = new List<string>();
                for (int i = 0; i < m_Items.Count; i++)
                {
                    if (m_Items[i].Checked)
                        Result.Add(m_Items[i].ToString());
                }
                return Result;
            }
        }
        /// <summary>
        /// Anzahl der Elemente
        /// </summary>
        public int Count
        {
            get { return m_Items.Count; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Aktuell markierte Elemente rücksetzen
        /// </summary>
        public void ResetChecked()
        {
            for (int i = 0; i < m_Items.Count; i++)
            {
                m_Items[i].Checked = false;
            }
        }
        /// <summary>
        /// Markierte Elemente synchronisieren
        /// </summary>
        /// <param name="List"><see cref="CheckedTextList"/> Liste aus der die markierten Elemente gelesen werden sollen</param>
        public void SynchronizeChecked(CheckedTextList List)
        {
            // Reset first, so items that have no match in the source end up unchecked instead of
            // keeping their old mark.
            this.ResetChecked();
            foreach (CheckedText Item in List.Items)
            {
                // Matching uses exact, case-sensitive text, and every element's Text must be
                // non-null. Find takes only the first match, so with duplicate texts only the
                // first one is updated. Source items with no match are ignored.
                CheckedText CT = m_Items.Find(delegate(CheckedText CI) { return CI.Text.Equals(Item.Text); });
                if (CT != null)
                    CT.Checked = Item.Checked;
            }
        }
        /// <summary>
        /// Markierte Elemente synchronisieren
        /// </summary>
        /// <param name="StringList"><see cref="List(string)"/> Liste der markierten Texte</param>
        public void SynchronizeChecked(List<string> StringList)
        {
            // An empty StringList leaves every item unchecked. Texts with no matching item are
            // skipped.
            this.ResetChecked();
            foreach (string Item in StringList)
            {
                CheckedText CT = m_Items.Find(delegate(CheckedText CI) { return CI.Text.Equals(Item); });
                if (CT != null)
                    CT.Checked = true;
            }
        }
        /// <summary>
        /// Prüft ob es mindestens ein Element gibt und markiert ggf. ein Element vor
        /// </summary>
        /// <returns>false: keine Elemente</returns>
        public bool Validate()
        {
            // Returns false only for an empty list. Otherwise it guarantees at least one checked
            // item, e.g. A, B, C with none checked becomes A checked, and it returns true.
            if ((m_Items == null) || (m_Items.Count < 1))
                return false;

            bool CheckedPresent = false;
            foreach (CheckedText Item in m_Items)
            {
                if (Item.Checked)
                {
                    CheckedPresent = true;
                    break;
                }
            }
            if (!CheckedPresent)
                m_Items[0].Checked = true;
            return true;
        }
        /// <summary>
        /// <see cref="CheckedText"/> Element anhängen
        /// </summary>
        /// <param name="Item">anzuhängender Text</param>
        public void Add(CheckedText Item)
        {
            m_Items.Add(Item);
        }
        /// <summary>
        /// neues Element anhängen
        /// </summary>
        /// <param name="Text">Text des neuen <see cref="CheckedText"/> Elements</param>
        public void Add(string Text)
        {
            m_Items.Add(new CheckedText(false, Text));
        }
        /// <summary>
        /// neues Element anhängen
        /// </summary>
        /// <param name="Checked">markiert</param>
        /// <param name="Text">Text des neuen <see cref="CheckedText"/> Elements</param>
        public void Add(bool Checked, string Text)
        {
            m_Items.Add(new CheckedText(Checked, Text));
        }
        /// <summary>
        /// Liste leeren
        /// </summary>
        public void Clear()
        {
            m_Items.Clear();
        }
        /// <returns>formatierten Text der Liste</returns>
        public override string ToString()
        {
            StringBuilder SB = new StringBuilder();
            if (m_Items.Count > 0)
            {
                // The first element goes in without a separator so commas appear only between
                // items, e.g. a, b, c gives "a,b,c". Marks are ignored, and an empty list yields
                // "".
                SB.Append(m_Items[0]);
                for (int i = 1; i < m_Items.Count; i++)
                {
                    SB.Append(",");
                    SB.Append(m_Items[i]);
                }
            }
            return SB.ToString();
        }
        #endregion
    }

}
