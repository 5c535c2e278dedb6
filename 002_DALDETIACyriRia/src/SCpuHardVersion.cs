/*
 * Holds three integer values for a CPU hardware version (CPU ID, CPLD version and hardware
 * configuration) in a mutable struct whose properties read and write the fields directly.
 */
namespace DALDETIA.CyriRia
{
	public struct SCpuHardVersion
	{
		private int m_CpuID;
		private int m_CpldVersion;
		private int m_hardConfig;

		public SCpuHardVersion(int cpuID, int cpldVersion, int hardConfig)
		{
			m_CpuID = cpuID;
			m_CpldVersion = cpldVersion;
			m_hardConfig = hardConfig;
		}

		public int CpuID
		{
			get { return m_CpuID; }
			set { m_CpuID = value; }
		}

		public int CpldVersion
		{
			get { return m_CpldVersion; }
			set { m_CpldVersion = value; }
		}

		public int HardConfig
		{
			get { return m_hardConfig; }
			set { m_hardConfig = value; }
		}
	}
}
