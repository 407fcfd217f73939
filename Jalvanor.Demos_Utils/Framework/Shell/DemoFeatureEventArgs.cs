/*
 * Event data for a demo feature: its name and independence flag are copied from the IDemoFeature
 * when constructed, along with whether the feature runs in a loop.
 */
namespace Jalvanor.Demos_Utils.Framework.Shell
{
    using System;

    public class DemoFeatureEventArgs : EventArgs
    {
        #region Properties
        bool m_IsIndependent;
        bool m_IsLoop = true;
        string m_FeatureName = string.Empty;

        public DemoFeatureEventArgs(IDemoFeature Feature, bool IsLoop)
        {
            // Feature must not be null, and later changes to it are not reflected in this object.
            m_IsIndependent = Feature.IsIndependent;
            m_FeatureName = Feature.FeatureName;
            m_IsLoop = IsLoop;
        }

        public bool IsLoop { get { return m_IsLoop; } }
        public bool IsIndependent { get { return m_IsIndependent; } }
        public string FeatureName { get { return m_FeatureName; } }

        #endregion

        public override string ToString()
        {
            return m_FeatureName;
        }
    }
}
