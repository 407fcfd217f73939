/*
 * Carries event data about a demo feature: its name and independence flag, read from the feature
 * when the arguments are built, and a loop flag from the caller; ToString returns the name.
 */
using System;

namespace Jalvanor.Demos_Utils.Framework.Shell
{
    public class DemoFeatureEventArgs:EventArgs
    {
        private bool m_IsIndependent = false;
        private bool m_IsLoop = true;
        private string m_FeatureName = string.Empty;

        /// <summary>
        /// A null Feature throws NullReferenceException here.
        /// </summary>
        public DemoFeatureEventArgs(IDemoFeature Feature, bool IsLoop)
        {
            this.m_IsIndependent = Feature.IsIndependent;
            this.m_FeatureName = Feature.FeatureName;
            this.m_IsLoop = IsLoop;
        }

        public bool IsLoop
        {
            get { return this.m_IsLoop; }
        }

        public bool IsIndependent
        {
            get { return this.m_IsIndependent; }
        }

        public string FeatureName
        {
            get { return this.m_FeatureName; }
        }

        public override string ToString()
        {
            return this.m_FeatureName;
        }
    }
}
