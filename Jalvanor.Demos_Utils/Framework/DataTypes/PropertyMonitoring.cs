/*
 * Base class that tracks changes to a subclass's settings. Property setters pass new values
 * through CheckChangeProperty, which stores the value, sets the Dirty flag and raises
 * PropertyChanged unless notification is suspended. Notification starts suspended, so no events
 * fire until ResumePropertyChanged is called. Dirty is set regardless of suspension and is cleared
 * only by ResetDirty.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Jalvanor.Demos_Utils.Framework.DataTypes
{
    /// <summary>
    /// INotifyPropertyChanged-Implementierung als Basisklasse...
    /// </summary>
    public abstract class PropertyMonitoring : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// PropertyChanged-Benachrichtigung angehalten?
        /// </summary>
        [XmlIgnore, Bindable(false)]
        public bool NotifyPropertyChangedSuspended
        {
            get { return m_NotifyPropertyChangedSuspended; }
        }

        /// <summary>
        /// noch nicht auf Platte geschrieben?
        /// </summary>
        [XmlIgnore, Bindable(true)]
        public bool Dirty
        {
            get { return m_Dirty; }
        }

        /// <summary>
        /// Dirty Flag rücksetzen
        /// </summary>
        public void ResetDirty()
        {
            m_Dirty = false;
        }

        public void SuspendPropertyChanged()
        {
            m_NotifyPropertyChangedSuspended = true;
        }

        /// <param name="Refresh">Refresh bedeutet: Inhalte werden in der Messebene (GUI) ausgelesen...</param>
        public void ResumePropertyChanged(bool Refresh)
        {
            m_NotifyPropertyChangedSuspended = false;
            // An empty property name tells INotifyPropertyChanged listeners that every property
            // may have changed, so bound views re-read all values at once.
            if (Refresh)
                OnPropertyChanged(String.Empty);
        }
        #endregion // INotifyPropertyChanged Member

        #region private fields

        /// <summary>
        /// true wenn PropertyChanged gestoppt wurde
        /// </summary>
        private bool m_NotifyPropertyChangedSuspended = true;
        /// <summary>
        /// true wenn Werte auf der Platte geändert wurden
        /// </summary>
        private bool m_Dirty = false;

        #endregion // private fields

        #region construction and destruction
        protected PropertyMonitoring()
            : base()
        { }
        #endregion // construction und destruction

        #region public and internal methods

        /// <summary>
        /// Operator für Property-Ändeung
        /// </summary>
        protected bool CheckChangeProperty<T>(string PropertyName, ref T CurrentValue, ref T NewValue)
        {
            // Two nulls count as equal. For value types neither side is ever null, so this branch
            // never returns for them.
            if ((CurrentValue == null) && (NewValue == null))
                return false;

            // The null test comes first so Equals is only called on a non-null current value. A
            // non-null current value with a null new value reaches Equals(null); for a string that
            // returns false, so setting null counts as a change.
            if (((CurrentValue == null) && (NewValue != null)) || !(CurrentValue.Equals(NewValue)))
            {
                CurrentValue = NewValue;
                m_Dirty = true;
                // Dirty is already set at this point even while suspended, so changes made before
                // ResumePropertyChanged are still recorded.
                if (!m_NotifyPropertyChangedSuspended)
                    this.OnPropertyChanged(PropertyName);
                return true;
            }
            return false;
        }

        protected void OnPropertyChanged(string PropertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }
        #endregion // public and internal methods
    }

}
