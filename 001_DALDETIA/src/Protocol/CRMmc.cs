using DALDETIA.Coupler;
using DALDETIA.CyriRia;

namespace DALDETIA.Protocol
{
  /// <summary>
  /// MMC protocol abstract class
  /// </summary>
  abstract class CRMmc
  {
    /// <summary>
    /// Constructor of CRMmc 
    /// </summary>
    /// <param name="attachedCoupler">MMC coupler</param>
    protected CRMmc(ICoupler attachedCoupler)
      : base()
    {
      // Runs in the base constructor, before the derived constructor sets m_mmcIndex. The slot
      // index is only read later, when a command is called.
      m_comMmc = GetComMmc(attachedCoupler);
    }

    /// <summary>
    /// Gets the MMC com object
    /// </summary>
    /// <param name="coupler">MMC coupler</param>
    /// <returns>mmc coupler communication object</returns>
    protected CComMmc GetComMmc(ICoupler coupler)
    {
      // Throws a NullReferenceException if the coupler does not implement ICouplerInternal.
      ICouplerInternal internalCoupler = coupler as ICouplerInternal;
      return new CComMmc(internalCoupler.Communicator, coupler.CouplerNumber);
    }

    /// <summary>
    /// MMC OCR value
    /// </summary>
    public string Ocr
    {
      get { return m_ocr; }
    }
    /// <summary>
    /// MMC CID value
    /// </summary>
    public string Cid
    {
      get { return m_cid; }
    }
    /// <summary>
    /// MMC CSD value
    /// </summary>
    public string Csd
    {
      get { return m_csd; }
    }


    /// <summary>
    /// MMC coupler opening
    /// </summary>
    public void Open()
    {
      m_comMmc.Open();
    }

    /// <summary>
    /// MMC coupler closing
    /// </summary>
    public void Close()
    {
      m_comMmc.Close();
    }

    /// <summary>
    /// Sends a command on a specified slot
    /// </summary>
    /// <param name="commandIndex">Command index</param>
    /// <param name="parameter">Command argument</param>
    /// <param name="answerLength">Expected length</param>
    /// <returns>MMC coupler response</returns>
    public string SendCommand(string commandIndex, string parameter, string answerLength)
    {
      return m_comMmc.SendCommand(m_mmcIndex, commandIndex, parameter, answerLength);
    }

    /// <summary>
    /// Sends a command followed by data on a specified slot
    /// </summary>
    /// <param name="commandIndex">Command index</param>
    /// <param name="parameter">Command argument</param>
    /// <param name="answerLength">Expected length</param>
    /// <param name="data">Data using when sending command</param>
    /// <returns>MMC coupler response</returns>
    public string SendData(string commandIndex, string parameter, string answerLength, string data)
    {
      return m_comMmc.SendData(m_mmcIndex, commandIndex, parameter, answerLength, data);
    }

    /// <summary>
    /// Receive data on a specified slot
    /// </summary>
    /// <param name="commandIndex">Command index</param>
    /// <param name="parameter">Command argument</param>
    /// <param name="expectedLength">Expected length</param>
    /// <returns>MMC coupler response</returns>
    public string[] ReceiveData(string commandIndex, string parameter, string expectedLength)
    {
      return m_comMmc.ReceiveData(m_mmcIndex, commandIndex, parameter, expectedLength);
    }

    /// <summary>
    /// Starts a MMC target
    /// </summary>
    /// <param name="frequency">MMC frequency</param>
    public void Init(int frequency)
    {
      string[] result = m_comMmc.Init(m_mmcIndex, frequency);
      // Ocr, Cid and Csd are updated only when Init returns exactly three items. Otherwise they
      // keep their previous values, which are null if Init has never succeeded.
      if (result.GetLength(0) == 3)
      {
        m_ocr = result[0];
        m_cid = result[1];
        m_csd = result[2];
      }
    }

    /// <summary>
    /// Gets MMC relative address
    /// </summary>
    /// <returns>MMC relative address</returns>
    public int GetRelativeAddress()
    {
      return m_comMmc.GetRelativeAddress(m_mmcIndex);
    }

    /// <summary>
    /// Power off for MMC target only
    /// </summary>
    public void Off()
    {
      m_comMmc.Off(m_mmcIndex);
    }

    /// <summary>
    /// Change PIO parameters
    /// </summary>
    /// <param name="TypeParam">Type parameters</param>
    /// <param name="Param">Parameters</param>
    public void ChangeParameters(int TypeParam, int Param)
    {
      m_comMmc.ChangeParameters(m_mmcIndex, TypeParam, Param);
    }

    /// <summary>
    /// Select Bus Width
    /// </summary>
    /// <param name="BusWidth"></param>
    public void SelectBusWidth(int BusWidth)
    {
      m_comMmc.SelectBusWidth(m_mmcIndex, BusWidth);
    }

    // ====================================
    // Private members
    // ====================================
    protected CComMmc m_comMmc;
    /// <summary>
    /// Selects the MMC slot for every command: 0 for the target and 1 for the mass storage, as set
    /// by the subclasses.
    /// </summary>
    protected int m_mmcIndex;
    private string m_ocr;
    private string m_cid;
    private string m_csd;

  }

  class CRMmcTarget : CRMmc, IRMmcTarget
  {
    internal CRMmcTarget(ICoupler attachedCoupler)
      : base(attachedCoupler)
    {
      // Slot 0 is the MMC target slot.
      m_mmcIndex = 0;
    }
  }

  class CRMmcMass : CRMmc, IRMmcMass
  {
    internal CRMmcMass(ICoupler attachedCoupler)
      : base(attachedCoupler)
    {
      // Slot 1 is the MMC mass storage slot.
      m_mmcIndex = 1;
    }
  }
}
