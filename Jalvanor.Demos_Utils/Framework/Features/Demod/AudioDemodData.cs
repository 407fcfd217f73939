/*
 * Holds the demodulator and audio settings: the mode, squelch, BFO, volume and mute values, the
 * selected squelch and volume items, and lists of the modes and items to choose from. The copy
 * constructor builds a deep copy: it creates new lists and new item objects through each item
 * type's own copy constructor, so the copy and the source can be changed independently. The three
 * lists are marked XmlIgnore, so XML serialization keeps only the scalar values and the selected
 * items, not the choices.
 */
using System.Collections.Generic;
using Jalvanor.Demos_Utils.Framework.Communication.Commands;
using System.Xml.Serialization;

namespace Jalvanor.Demos_Utils.Framework.Features.Demod
{
    public class AudioDemodData
    {
        /// <summary>
        /// Until a value is assigned, DemodMode reads "OFF".
        /// </summary>
        private string m_DemodMode = "OFF";
        private List<string> m_DemodModes = new List<string>();
        private double m_DemodSquelch;
        /// <summary>
        /// The default constructor leaves this null; only the copy constructor or the setter assign
        /// it.
        /// </summary>
        private DemodSquelchListGetCommand.DemodSquelchItem m_DemodSquelchItem;
        private List<DemodSquelchListGetCommand.DemodSquelchItem> m_DemodSquelchItems = new List<DemodSquelchListGetCommand.DemodSquelchItem>();
        private double m_DemodBfo;
        private double m_AudioVolume;
        private AudioVolumeListGetCommand.AudioVolumeItem m_AudioVolumeItem;
        private List<AudioVolumeListGetCommand.AudioVolumeItem> m_AudioVolumeItems = new List<AudioVolumeListGetCommand.AudioVolumeItem>();
        private bool m_IsMuted;

        public AudioDemodData()
        {
        }
        /// <summary>
        /// Strings are immutable, so the mode names are shared. Each squelch and volume item is
        /// cloned, so editing an item in the copy does not touch the source's item.
        /// </summary>
        public AudioDemodData(AudioDemodData ObjectToCopy)
        {
            m_DemodMode = ObjectToCopy.DemodMode;
            foreach (string s in ObjectToCopy.DemodModes)
                m_DemodModes.Add(s);
            m_DemodSquelch = ObjectToCopy.DemodSquelch;
            m_DemodSquelchItem = new DemodSquelchListGetCommand.DemodSquelchItem(ObjectToCopy.DemodSquelchItem);
            foreach (DemodSquelchListGetCommand.DemodSquelchItem si in ObjectToCopy.DemodSquelchItems)
                m_DemodSquelchItems.Add(new DemodSquelchListGetCommand.DemodSquelchItem(si));
            m_DemodBfo = ObjectToCopy.DemodBfo;
            m_AudioVolume = ObjectToCopy.AudioVolume;
            m_AudioVolumeItem = new AudioVolumeListGetCommand.AudioVolumeItem(ObjectToCopy.AudioVolumeItem);
            foreach (AudioVolumeListGetCommand.AudioVolumeItem si in ObjectToCopy.AudioVolumeItems)
                m_AudioVolumeItems.Add(new AudioVolumeListGetCommand.AudioVolumeItem(si));
            m_IsMuted = ObjectToCopy.IsMuted;

        }
        public string DemodMode
        {
            get { return m_DemodMode; }
            set { m_DemodMode = value; }
        }
        /// <summary>
        /// The available modes are left out of XML, so after deserialization this list is empty
        /// unless it is filled again.
        /// </summary>
        [XmlIgnore]
        public List<string> DemodModes
        {
            get { return m_DemodModes; }
            // The setter stores the caller's list reference, so later changes to that list show
            // through this property.
            set { m_DemodModes = value; }
        }
        public double DemodSquelch
        {
            get { return m_DemodSquelch; }
            set { m_DemodSquelch = value; }
        }
        public DemodSquelchListGetCommand.DemodSquelchItem DemodSquelchItem
        {
            get { return m_DemodSquelchItem; }
            set { m_DemodSquelchItem = value; }
        }
        [XmlIgnore]
        public List<DemodSquelchListGetCommand.DemodSquelchItem> DemodSquelchItems
        {
            get { return m_DemodSquelchItems; }
            set { m_DemodSquelchItems = value; }
        }

        public double DemodBfo
        {
            get { return m_DemodBfo; }
            set { m_DemodBfo = value; }
        }

        public double AudioVolume
        {
            get { return m_AudioVolume; }
            set { m_AudioVolume = value; }
        }
        public AudioVolumeListGetCommand.AudioVolumeItem AudioVolumeItem
        {
            get { return m_AudioVolumeItem; }
            set { m_AudioVolumeItem = value; }
        }
        [XmlIgnore]
        public List<AudioVolumeListGetCommand.AudioVolumeItem> AudioVolumeItems
        {
            get { return m_AudioVolumeItems; }
            set { m_AudioVolumeItems = value; }
        }

        public bool IsMuted
        {
            get { return m_IsMuted; }
            set { m_IsMuted = value; }
        }

    }
}
