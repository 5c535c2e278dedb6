/*
 * SWP current measurement that, unlike the voltage and current classes, does not derive from
 * CLowFreqMeasureBase: it keeps its own CComMeasure and sample limit and forwards start,
 * retrieval, abort and count calls to it, with GetMeasurements following StartMeasure.
 */
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia;

namespace DALDETIA.Scope
{
  internal class CLowFreqMeasureSwpCurrent : ILowFreqMeasureSwpCurrent
  {
    #region Private attributes
    private CComMeasure m_com;
    private int m_maxSampleNb;
    #endregion

    public CLowFreqMeasureSwpCurrent(CComMeasure comMeasure, int maxSampleNb)
    {
      m_com = comMeasure;
      m_maxSampleNb = maxSampleNb;
    }

    public int MaxSampleNumber
    {
      get { return m_maxSampleNb; }
    }

    /// <summary>
    /// Only the sample count is taken from config; pin, trigger, delay and period are ignored.
    /// </summary>
    public void StartMeasure(CMeasureConfig config)
    {
      m_com.StartSwpCurrentMeasure(config.SampleNb);
    }

    public void StartMeasure(int nbSamples)
    {
      m_com.StartSwpCurrentMeasure(nbSamples);
    }

    public SSwpCurrentMeasurementResult GetMeasurements()
    {
      return m_com.GetSwpCurrentMeasurements();
    }

    public SSwpCurrentMeasurementResult GetMeasurements(int timeout)
    {
      return m_com.GetSwpCurrentMeasurements(timeout);
    }

    public void AbortMeasure()
    {
      m_com.StopMeasure();
    }

    public int GetMeasureCount()
    {
      return m_com.GetMeasureCount();
    }
  }
}
