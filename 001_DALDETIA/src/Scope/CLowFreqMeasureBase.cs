using System.Collections.Generic;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia;

using DALDETIA.SmartCard;



namespace DALDETIA.Scope
{
  /// <summary>
  /// Shared base for low-frequency voltage and current sampling. The delay, period and sample
  /// limits and the pin and trigger lists are stored exactly as given and handed back; nothing here
  /// checks a request against them.
  /// </summary>
  internal abstract class CLowFreqMeasureBase
  {
    #region Private attributes
    protected CComMeasure m_com;
    private List<CMeasurePin> m_availablePins;
    private CMeasureTrigger[] m_availableTriggers;
    private int m_minDelay;
    private int m_maxDelay;
    private int m_minPeriod;
    private int m_maxPeriod;
    private int m_maxSampleNb;
    #endregion

    public abstract void StartMeasure(CMeasureConfig config);

    public CLowFreqMeasureBase(CComMeasure comMeasure, int minDelay, int maxDelay, int minPeriod, int maxPeriod,
      int maxSampleNb, List<CMeasurePin> availablePins, CMeasureTrigger[] availableTriggers)
    {
      m_com = comMeasure;
      m_minDelay = minDelay;
      m_maxDelay = maxDelay;
      m_minPeriod = minPeriod;
      m_maxPeriod = maxPeriod;
      m_maxSampleNb = maxSampleNb;
      // The caller's list and array are kept by reference, so changes made to them later show up
      // through AvailablePins and AvailableTriggers.
      m_availablePins = availablePins;
      m_availableTriggers = availableTriggers;
    }

    public List<CMeasurePin> AvailablePins
    {
      get { return m_availablePins; }
    }

    public CMeasureTrigger[] AvailableTriggers
    {
      get { return m_availableTriggers; }
    }

    public int MinDelay
    {
      get { return m_minDelay; }
    }

    public int MaxDelay
    {
      get { return m_maxDelay; }
    }

    public int MinPeriod
    {
      get { return m_minPeriod; }
    }

    public int MaxPeriod
    {
      get { return m_maxPeriod; }
    }

    public int MaxSampleNumber
    {
      get { return m_maxSampleNb; }
    }

    /// <summary>
    /// Returns the prepared measurements (and wait if results are not yest available)).
    /// </summary>
    /// <param name="average">Measurements' average</param>
    /// <returns>The current measurements obtained after measure was prepared</returns>
    public abstract int[] GetMeasurements(out int average);

    /// <summary>
    /// Try to abort the current measurement and reset the communication.
    /// </summary>
    public void AbortMeasure()
    {
      // Goes through the same CComMeasure connection that subclasses use, so it also stops any
      // other measurement running on it.
      m_com.StopMeasure();
    }

    /// <summary>
    /// Returns the prepared measurements without their average
    /// </summary>
    /// <returns>The measurements</returns>
    public int[] GetMeasurements()
    {
      // The average is still read back from the device and then thrown away.
      int tmp;
      return GetMeasurements(out tmp);
    }

    /// <summary>
    /// Returns the number of samples prepared in the measurement.
    /// Be Careful this function cannot be called during measure preparation or response retrieval.
    /// </summary>
    /// <returns>The number of samples</returns>
    public int GetMeasureCount()
    {
      return m_com.GetMeasureCount();
    }
  }
}
