using System;
using System.Xml.Serialization;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// Spezieller Datentyp für Value-Parameten des DSP an denen eine zusätzliche Bezeichnung
    /// (Kanal-Designator) hängt, z.B. Frequenzband im EFS 
    /// </summary>
    /// <typeparam name="T">Typ des Values (Integer, Double, ...)</typeparam>
    [Serializable()]
    [XmlType(AnonymousType=true)]
    public class DesignatorValuePair<T>
    {
        #region private fields
        /// <summary>
        /// Value
        /// </summary>
        private T m_Value;
        /// <summary>
        /// Bezeichner
        /// </summary>
        private string m_Designator = "";
        #endregion // private fields
        
        #region construction / destruction
        /// <summary>
        /// Leere Instanz
        /// </summary>
        public DesignatorValuePair()
        {
        }

        /// <param name="Designator">Bezeichner</param>
        /// <param name="Value">Value</param>
        public DesignatorValuePair(string Designator, T Value)
        {
            m_Designator = Designator;
            m_Value = Value;
        }

        #endregion // construction / destruction

        /// <summary>
        /// Design-Value-Pair-Bezeichner (Band, Channel, ...)
        /// </summary>
        public string Designator
        {
            get { return m_Designator;}
            set { m_Designator = value;}
        }
        /// <summary>
        /// zugehöriger Wert
        /// </summary>
        public T Value
        {
            get { return m_Value;}
            set { m_Value = value;}
        }

        /// <summary>
        /// Gleichheit prüfen
        /// </summary>
        /// <param name="obj">zu vergleichendes Objekt</param>
        /// <returns>false: Gegenstück fehlt oder ungleich</returns>
        public override bool Equals(Object obj)
        {
            DesignatorValuePair<T> o1 = obj as DesignatorValuePair<T>;
            if (o1 == null)
            { // nicht DesignatorValuePair<T> ==> nicht gleich
                return false;
            }
            // Value is compared before Designator. Designator uses ordinal, case-sensitive string
            // comparison.
            if (!this.Value.Equals(o1.Value))
            { // anderer Wert
                return false;
            }
            if (this.Designator != o1.Designator)
            { // anderer Bezeichner
                return false;
            }
            return true;
        }

        /// <summary>
        /// Hash-Code ermitteln
        /// </summary>
        /// <returns>Hash-Code</returns>
        public override int GetHashCode()
        {
            // Equal pairs give equal hashes; a null field counts as 0. Changing either property
            // while the pair is a key in a hash table changes its hash.
            return (m_Designator == null ? 0 : m_Designator.GetHashCode()) ^ (m_Value == null ? 0 : m_Value.GetHashCode());
        }

        /// <summary>
        /// String-Repräsentation des Objektes
        /// </summary>
        /// <returns>diese Instanz als <see cref="string"/></returns>
        public override string ToString()
        {
            // Only the designator is returned, so pairs that differ only in value print alike.
            return m_Designator;
        }
    }
}
