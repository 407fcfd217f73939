using System.Collections.Generic;

namespace Jalvanor.Demos_Utils.Framework.ToolBox
{
    /// <summary>
    /// Moving average over the last N values; until N values have come it averages those there are.
    /// N = 0 means no averaging: the average is the last value.
    /// </summary>
    public class LazyMovingAvg
    {
        #region Private Variables
        private Queue<double> m_Values = new Queue<double>();
        private double m_Sum = 0.0;
        private double m_LastValue = 0.0;
        private int m_Steps = 0;
        #endregion

        /// <summary>
        /// Creates a moving average over the given number of steps.
        /// </summary>
        /// <param name="Steps">Number of values averaged (0 = no averaging).</param>
        public LazyMovingAvg(int Steps)
        {
            SetSteps(Steps);
        }

        #region Properties
        /// <summary>
        /// Gets the average of the values added (0 if there are none).
        /// </summary>
        public double Avg
        {
            get
            {
                if (m_Steps == 0)
                {
                    // With no averaging the last value is returned, which is 0 after Clear.
                    return m_LastValue;
                }
                // Divides by the number of values held, not by N: with N = 3, after adding 4 and 8
                // the average is 6.
                return (m_Values.Count > 0) ? m_Sum / m_Values.Count : 0.0;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Adds a value; the oldest one drops out when there are more than N.
        /// </summary>
        public void AddValue(double Value)
        {
            m_LastValue = Value;
            if (m_Steps == 0)
            {
                return;
            }
            m_Values.Enqueue(Value);
            m_Sum += Value;
            // With N = 3, adding 1, 2, 3 and 4 leaves 2, 3 and 4 in the queue with a sum of 9, so
            // Avg is 3.
            while (m_Values.Count > m_Steps)
            {
                m_Sum -= m_Values.Dequeue();
            }
        }

        /// <summary>
        /// Removes all values.
        /// </summary>
        public void Clear()
        {
            m_Values.Clear();
            m_Sum = 0.0;
            m_LastValue = 0.0;
        }

        /// <summary>
        /// Sets the number of values averaged and starts over.
        /// </summary>
        public void SetSteps(int Steps)
        {
            // Negative step counts are treated as 0. Changing N drops every value collected so
            // far.
            m_Steps = (Steps < 0) ? 0 : Steps;
            Clear();
        }
        #endregion
    }
}
