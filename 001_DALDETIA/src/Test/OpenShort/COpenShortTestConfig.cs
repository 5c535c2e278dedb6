/*
 * Holds a default open/short test setup: a public list of eight pin configurations for contacts C1
 * to C8, added in that order, plus VDH/VDL maxima and VCC/VPP capacitor values with plain getters
 * and setters. The list order matters, because COpenShortTest.SetResult matches results to entries
 * by position 0 to 7.
 */
using System.Collections.Generic;
using DALDETIA.CyriRia;


namespace DALDETIA.Test.OpenShort
{
    public class COpenShortTestConfig
    {
        /// <summary>
        /// Public field, so callers can replace or reorder it; results are matched to entries by
        /// index, not by their Pin value.
        /// </summary>
        public List<COpenShortPinConfig> m_listPinConfig = new List<COpenShortPinConfig>();

        /// <summary>
        /// Start at 0; nothing in this class sets them except the property setters.
        /// </summary>
        private int m_VdhMax;
        private int m_VdlMax;
        private int m_VppCapacitor;
        private int m_VccCapacitor;

        public COpenShortTestConfig()
        {
            COpenShortPinConfig vcc = new COpenShortPinConfig();
            vcc.Pin = EPins.C1;
            m_listPinConfig.Add(vcc);

            COpenShortPinConfig rst = new COpenShortPinConfig();
            rst.Pin = EPins.C2;
            m_listPinConfig.Add(rst);


            COpenShortPinConfig clk = new COpenShortPinConfig();
            m_listPinConfig.Add(clk);
            clk.Pin = EPins.C3;

            COpenShortPinConfig gnd = new COpenShortPinConfig();
            m_listPinConfig.Add(gnd);
            gnd.Pin = EPins.C4;

            COpenShortPinConfig vpp = new COpenShortPinConfig();
            m_listPinConfig.Add(vpp);
            vpp.Pin = EPins.C5;

            COpenShortPinConfig io = new COpenShortPinConfig();
            m_listPinConfig.Add(io);
            io.Pin = EPins.C6;

            COpenShortPinConfig aux1 = new COpenShortPinConfig();
            m_listPinConfig.Add(aux1);
            aux1.Pin = EPins.C7;

            COpenShortPinConfig aux2 = new COpenShortPinConfig();
            aux2.Pin = EPins.C8;
            m_listPinConfig.Add(aux2);

        }
        public int VdlMax
        {
            get { return m_VdlMax; }
            set { m_VdlMax = value; }
        }

        public int VdhMax
        {
            get { return m_VdhMax; }
            set { m_VdhMax = value; }
        }

        public int VccCapacitor
        {
            get { return m_VccCapacitor; }
            set { m_VccCapacitor = value; }
        }

        public int VppCapacitor
        {
            get { return m_VppCapacitor; }
            set { m_VppCapacitor = value; }
        }


    }
}
