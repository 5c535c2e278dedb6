/*
 * Counts a scenario's replays and its successful ones, and derives the failure count and both
 * percentages each time they are read. XmlIgnore keeps the derived values out of serialized XML,
 * so only the two counters are stored.
 */
using System;
using System.Xml.Serialization;

namespace DALDETIA.Simulators.LLSimulators
{
    [Serializable]
    public class ScenarioStatistics
    {
        public int NbReplays { get; set; }
        public int SuccessfulReplays { get; set; }

        [XmlIgnoreAttribute()]
        public int FailedReplays
        {
            get { return this.NbReplays - this.SuccessfulReplays; }
        }

        [XmlIgnoreAttribute()]
        public decimal SuccessFulReplaysPercent
        {
            get
            {
                // With zero replays the percentage is reported as 0 instead of dividing by zero.
                if (this.NbReplays != 0)
                {
                    // Decimal keeps the fraction, so 3 successes out of 4 replays gives 300 / 4 =
                    // 75.
                    return ((decimal)this.SuccessfulReplays) * 100 / (decimal)this.NbReplays;
                }
                else
                {
                    return 0;
                }
            }
        }
        [XmlIgnoreAttribute()]
        public decimal FailedReplaysPercent
        {
            get
            {
                if (this.NbReplays != 0)
                {
                    return ((decimal)this.FailedReplays) * 100 / (decimal)this.NbReplays;
                }
                else
                {
                    return 0;
                }
            }
        }

        public ScenarioStatistics()
        {
            this.Clear();
        }

        public void Clear()
        {
            this.NbReplays = 0;
            this.SuccessfulReplays = 0;
        }
    }
}
