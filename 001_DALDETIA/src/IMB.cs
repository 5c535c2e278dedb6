/*
 * Describes the motherboard: its communicator, daughter boards, version, TCP settings and
 * connection state, plus lookups of couplers and daughter boards, firmware access, reboot, rack
 * mode, tick count, temperature, LED colours, licence checks and raw text commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MPModel.Enums;
using MPModel.Interfaces;
using DALDETIA.MB;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;

namespace DALDETIA
{
	public interface IMB
	{
		ISynchCommunicator Communicator { get; }
		ReadOnlyCollection<IDB> DBList { get; }
		CMBVersion Version { get; }
		CTcpConfig TcpConfig { get; }
		string Name { get; }
		bool IsConnected { get; set; }
		void DisconnectCouplers(bool connectionLost);
		/// <summary>
		/// Couplers can be looked up either by EMPCoupler value or by raw coupler number.
		/// </summary>
		ICoupler GetCoupler(EMPCoupler mpCoupler);
		ICoupler GetCoupler(byte couplerNumber);
		IDB GetDB(EMPCoupler mpDaughterBoard);
		IFirmwareManager GetFirmwareManager();
		void Disconnect(bool connectionLost);
		void Reboot();
		string EepromDump();
		bool IsInCts();
		bool IsInPremiumCts();
		List<CDirectory> EmbeddedModules();
		bool GetRackMode();
		void SetRackMode(bool autoIp);
		uint GetTickCount();
		/// <summary>
		/// GetTemperature returns a nullable double, so callers must handle a missing reading.
		/// </summary>
		double? GetTemperature();
		string SendCommand(String command);
		void SetCpuLedColor(ELedColor color);
    void SetAuxLedColor(ELedColor color);
    bool LicenseContextFileAvailable();
    bool IsLicenseValidityAvailable();
    bool IsAddLicenseAvailable();
		string SendCommand(string command, bool shouldLog);

	}
}
