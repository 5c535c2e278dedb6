using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DALDETIA.CyriRia;

namespace DALDETIA.Test.ViewMeter
{
	/// <summary>
	/// Wraps view-meter commands on CComTest and keeps a threshold value locally.
	/// </summary>
	public class CViewMeterTest : IViewMeterTest
	{
		private CComTest m_comTest;
		private int m_threshold;
    

		public CViewMeterTest(CComTest comTest, int threshold)
		{
			m_comTest = comTest;
			m_threshold = threshold;
    }

		#region IViewMeterTest

    /// <summary>
    /// Threshold value
    /// </summary>
    public int Threshold
    {
      get { return m_threshold; }
      set { m_threshold = value; }
    }

    /// <summary>
    /// View meter docle - simulation or spy
    /// </summary>
    /// <param name="mode"></param>
    /// <param name="gain"></param>
    public void InitializeViewMeterTest(int mode, int gain)
    {
      m_comTest.InitializeViewMeterTest(mode, gain);
    }

		/// <summary>
		/// Do the measurement
		/// </summary>
		/// <param name="nbMeasurement"></param>
		/// <returns></returns>
    public List<int> DoViewMeterTest(int nbMeasurement)
    {
      return m_comTest.DoViewMeterTest(nbMeasurement);
    }

    /// <summary>
    /// Retrieve the last picc/pcd values - display the results
    /// </summary>
    /// <returns></returns>
    public string RetrievePiccPcdValues()
    {
      return m_comTest.RetrievePiccPcdValues();
    }

    /// <summary>
    /// Retrieve the gain value
    /// </summary>
    public string RetrieveGainValue()
    {
      return m_comTest.RetrieveGainValue();
    }

    /// <summary>
    /// Set the spy mode
    /// </summary>
    public void SetSpyMode()
    {
      // A close failure, such as no open channel, is ignored so the mode channel still opens.
      try
      {
        m_comTest.CloseChannel();
      }
      catch { }
      // Channel 1 selects spy mode.
      m_comTest.OpenChannel(1);
    }

    /// <summary>
    /// Set the simulation mode
    /// </summary>
    public void SetSimulationMode()
    {
      try
      {
        m_comTest.CloseChannel();
      }
      catch {}
      // Channel 2 selects simulation mode.
      m_comTest.OpenChannel(2);
    }
		#endregion
	}
}
