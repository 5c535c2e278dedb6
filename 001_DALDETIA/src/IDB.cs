/*
 * Describes a daughter board: its parent motherboard, the couplers it carries, identity, version,
 * connection state and FPGA list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DALDETIA.DB;

namespace DALDETIA
{
	public interface IDB
	{
		IMB MotherBoard { get; }
		ReadOnlyCollection<ICoupler> CouplerList { get; }
		string Name { get; }
		long SerialNumber { get; }
		int ResourceID { get; }
		CDBVersion Version { get; }
		bool IsConnected { get; }
		List<DbFpga> GetAllFpgas();
	}
}
