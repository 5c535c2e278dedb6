/*
 * Describes a coupler: its connection and resource state, identity, timeout and protocols, plus
 * accessors that hand out protocol, configuration, scope, test and connect interfaces keyed by
 * enums. It also covers opening and closing resources for the coupler and its simulator, resets,
 * mode queries, raw text commands, plugin flags, licences, FPGA listing and spy streaming. It
 * extends ICouplerTS and links back to its daughter board through DaughterBoard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MPModel.Enums;
using MPModel.Interfaces;
using DALDETIA.Config;
using DALDETIA.Connect;
using DALDETIA.DB;
using DALDETIA.HLSimulator.Deprecated;
using DALDETIA.Protocol;
using DALDETIA.CyriRia;
using DALDETIA.CyriRia.Enumeration;
using DALDETIA.Scope;
using DALDETIA.SmartCard;
using DALDETIA.Test;
using MPModel;
using MPModel.DALDETIA;

namespace DALDETIA
{
	/// <summary>
	/// Description résumée de ICoupler.
	/// </summary>
	public interface ICoupler : ICouplerTS
	{
		#region Properties
		/// <summary>
		/// IsConnected can be set by callers, while IsCouplerConnected only reports.
		/// </summary>
		bool IsConnected { get; set; }
		bool IsCouplerConnected { get; }
		bool IsVirtual { get; }
		EMPOpenMode OpenMode { get; set; }
		int ResourceID { get; }
		int SimulatorResourceID { get; }
		CHLSimulatorInfo SimulatorInfo { get; }

		ISynchCommunicator Communicator { get; }
		byte CouplerNumber { get; }
		string Name { get; }
		Dictionary<EPin, List<EPinState>> PinStateAvailable { get; }
		int Timeout { get; set; }
		bool MustCheckAuth { get; }
		List<EProtocols> Protocols { get; }
		#endregion

		#region Interface

		#region Protocol Interface
		/// <summary>
		/// Protocol, scope, test and connect accessors return object, so callers must cast to the
		/// interface they expect; only configuration interfaces come typed as IConfigInterface.
		/// </summary>
		object GetProtocolInterface(EProtocolInterface protocolInterface);
		ReadOnlyCollection<EProtocolInterface> ProtocolInterfaceCollection { get; }
		#endregion

		#region Config Interface
		IConfigInterface GetConfigInterface(EConfigInterface ConfigInterface);
		ReadOnlyCollection<EConfigInterface> ConfigInterfaceCollection { get; }
		#endregion

		#region Scope Interface
		object GetScopeInterface(EScopeInterface scopeInterface);
		ReadOnlyCollection<EScopeInterface> ScopeInterfaceCollection { get; }
		#endregion

		#region Test Interface
		object GetTestInterface(ETestInterface testInterface);
		ReadOnlyCollection<ETestInterface> TestInterfaceCollection { get; }
		#endregion

		#region Connect Interface
		object GetConnectInterface(EConnectInterface connectInterface);
		ReadOnlyCollection<EConnectInterface> ConnectInterfaceCollection { get; }
		#endregion

		#endregion Interface

		#region Simulator Manager
		IHLSimulatorsManager GetSimulatorsManager();
		#endregion

		#region Protocol
		EProtocols ActiveProtocol { get; }
		#endregion

		IDB DaughterBoard { get; }

		/// <summary>
		/// Resource calls come in open and close pairs, one pair for the coupler and one for its
		/// simulator.
		/// </summary>
		void OpenResource();
		void CloseResource();
		void OpenSimulatorResource();
		void CloseSimulatorResource();
		void Abort();

		void ResetHard();
		void ResetCommunication();

		bool IsStarMode();
		bool IsCompatibilityMode();
		void SetMP300Mode();

		string SendCommand(String command);

		#region Plugin
		bool IsPluginScriptEnable { get; }
		bool IsPluginTestEnable { get; }
		bool IsPluginSimulatorEnable { get; }
		#endregion

		string EepromDump();

    List<CLicense> GetLicenses();
    void SetTimeout(int timeout);
	  
	  /// <summary>
	  /// Reports spy-event availability as a boolean and passes any explanation back through the
	  /// ref string.
	  /// </summary>
	  bool IsAvailableSpyEvent(ESpyEvents spyEvent, ref String errorDescription);

	  List<DbFpga> GetAllFpgas();

	  bool StreamingSpyAvailable { get; set; }
	  /// <summary>
	  /// GetSpyStream and StopSpyStream go with the StreamingSpyAvailable flag above.
	  /// </summary>
	  System.IO.Stream GetSpyStream();
	  void StopSpyStream();
	  bool IsCouplerResourceAllocated();
	  bool HasCouplerResourceCheckDisabled { get; set; }
	  bool PrepareCoupler();
	}
}
