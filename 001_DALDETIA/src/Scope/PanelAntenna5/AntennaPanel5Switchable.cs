/*
 * Gives access to a switchable antenna panel's configuration: the constructor builds a
 * ComAntennaPanel5Switch for the given device and coupler number, and GetAntennaPanelConfiguration
 * forwards to it.
 */
using System;
using DALDETIA.CyriRia;
using MPModel.Interfaces;
using MPModel.Platform.AntennaPanel;

namespace DALDETIA.Scope.PanelAntenna5
{
  public class AntennaPanel5Switchable
  {
    #region Members
    private readonly ComAntennaPanel5Switch _comAntennaPanel; 
    #endregion

    #region Methods
    public AntennaPanel5xSwitchableConfiguration GetAntennaPanelConfiguration()
    {
      return _comAntennaPanel.GetAntennaPanelConfiguration();
    } 
    #endregion

    public AntennaPanel5Switchable(ISynchCommunicator connectedDevice, Byte couplerNumber)
    {
      _comAntennaPanel = new ComAntennaPanel5Switch(connectedDevice, couplerNumber);
    }
  }
}
