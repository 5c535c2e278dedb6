/*
 * Holds client-side RF measurement settings (trigger kind, burst frame pattern and mask, delay,
 * count) and tells listeners about changes: each setter returns early when the new value equals
 * the stored one, otherwise stores it and raises PropertyChanged with the property's name.
 */
using System;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.CyriRia;
using DALDETIA.Tools;

namespace DALDETIA.Scope
{
  #region MeasureClientConfiguration
  public class CMeasureClConfig
  {
    /// <summary>
    /// Pattern and mask start as empty strings rather than null, so readers get a string before any
    /// assignment.
    /// </summary>
    private string _triggerBurstFramePattern = String.Empty;
    private string _triggerBurstFrameMask = String.Empty;
    private ERfMeasureTrigger _rfTrigger;
    private int _delay;
    private int _count;

    #region public properties

    #region Trigger rf
    public ERfMeasureTrigger RfTrigger
    {
      get => _rfTrigger;
      set
      {
        if (_rfTrigger == value) return;
        _rfTrigger = value;
        OnPropertyChanged(new CStringEventArgs("RfTrigger"));
      }
    }

    public string TriggerBurstFramePattern
    {
      get => _triggerBurstFramePattern;
      set
      {
        // String == compares contents, so assigning an equal string built elsewhere raises no
        // event.
        if (_triggerBurstFramePattern == value) return;
        _triggerBurstFramePattern = value;
        OnPropertyChanged(new CStringEventArgs("TriggerBurstFramePattern"));
      }
    }

    public string TriggerBurstFrameMask
    {
      get => _triggerBurstFrameMask;
      set
      {
        if (_triggerBurstFrameMask == value) return;
        _triggerBurstFrameMask = value;
        OnPropertyChanged(new CStringEventArgs("TriggerBurstFrameMask"));
      }
    }

    public int Delay
    {
      get => _delay;
      set
      {
        if (_delay == value) return;
        _delay = value;
        OnPropertyChanged(new CStringEventArgs("Delay"));
      }
    }

    public int Count
    {
      get => _count;
      set
      {
        if (_count == value) return;
        _count = value;
        OnPropertyChanged(new CStringEventArgs("Count"));
      }
    }

    #endregion

    #endregion
    #region INotifyPropertyChanged methodes
    public event EventHandler<CStringEventArgs> PropertyChanged;
    protected void OnPropertyChanged(CStringEventArgs e)
    {
      // The handler is copied to a local first so a subscriber leaving between the null check and
      // the call cannot turn the call into a null invocation.
      EventHandler<CStringEventArgs> handler = PropertyChanged;
      if (handler == null)
        return;
      handler(this, e);
    }
    #endregion
    
  }
  #endregion
}
