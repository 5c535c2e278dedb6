/*
 * Event arguments carrying a received simulation event and the protocol it came on, both set once
 * in the constructor.
 */
using System;

using DALDETIA.CyriRia.Enumeration.Simulation;

namespace DALDETIA.HLSimulator.Deprecated
{
	public class ProtocolEventReceivedArgs : EventArgs
	{
		public CSimEvent ReceivedEvent {get; private set;}
		public CSimProtocol ReceivedProtocol {get; private set;}
		
		public ProtocolEventReceivedArgs(CSimEvent receivedEvent, CSimProtocol receivedProtocol)
		{
			ReceivedEvent = receivedEvent;
			ReceivedProtocol = receivedProtocol;
		}
	}
}
