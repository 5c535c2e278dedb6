/*
 * Each read of Status asks the given ISO communication object to detect a card and maps true to
 * Present, false to Absent; nothing is cached.
 */
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration.ContactLess;

namespace DALDETIA.Protocol
{
  public class CRCardDetect : IRCardDetect
  {
    private readonly CComIso m_comIso;
    internal CRCardDetect(CComIso comIso)
    {
      m_comIso = comIso;
    }

    #region IRCardDetect Members

    public ECardStatus Status
    {
      get
      {
        return m_comIso.DetectCard() ? ECardStatus.Present : ECardStatus.Absent;
      }
    }

    #endregion
  }
}
