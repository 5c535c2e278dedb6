/*
 * Extends the 14443 simulator with Type A card emulation. This covers the ATQA, UID and SAK used
 * in anticollision, the ATS sent after RATS, PPS request and response handling, and UID parts for
 * cascade levels 2 and 3. Every value is passed as its own string.
 */
using System;


namespace DALDETIA.Protocol.Simulator.Contactless.HighLevelMode
{
    #region Type A interface

    public interface I14443Simulator_TypeA : I14443Simulator
    {
        void WaitForSimulationStartSignal(int timeout, string ATQA, string UID, string SAK, string ATS,
                                          CyriRia.Enumeration.Simulation.CSimEvent[] events);
        
        void Set14443AInitParameters(string ATQA, string UID, string SAK, string ATS);

        string GetRATS();

        void SendPpsResponse(string PPS);

        string GetPpsRequest();

        /// <summary>
        /// Level 2 takes seven UID parts and level 3 takes ten. These are the byte counts of double
        /// and triple size UIDs in ISO 14443-3.
        /// </summary>
        void SetAnticollisionCascadeLevel2(string uid0, string uid1, string uid2, string uid3,
                                           string uid4, string uid5, string uid6);

        void SetAnticollisionCascadeLevel3(string uid0, string uid1, string uid2, string uid3, 
                                           string uid4, string uid5, string uid6, string uid7, 
                                           string uid8, string uid9);
    }

    #endregion
}
