using System;

namespace DALDETIA.CyriRia.Enumeration.ContactLess
{
    /// <summary>
    /// Spy file event.
    /// </summary>
    [Flags]
    public enum EClSpyEvent
    {
        //! default: do not log event 
        NONE = 0, 
        //! mask which activates all modulation events
        MASK_ALL_MOD_EVENTS = 0x1FFF, 
        //! log Trigger Out detection
        MASK_TRIGGER_OUT = 0x8000, 
        //! log Carrier transition (Rx -> Tx or Tx -> Rx) 
        MASK_PHASE_CHANGE = 0x0004, 
        //! log Trigger In detection 
        MASK_TRIGGER_IN = 0x0008, 
        //! log carrier field detection 
        MASK_FC_DETECT = 0x0010, 
        //! log sequence type A detection
        MASK_SEQ_TYPE_A = 0x0020, 
        //! log sub carrier detection
        MASK_FS_DETECT = 0x0040, 
        //! log logical bit 'start bit' detection
        MASK_START_BIT_CHAR = 0x0080, 
        //! log Start of character A and B
        MASK_START_AB_CHAR_AB = 0x0100, 
        //! log Start of character F
        MASK_START_F_CHAR_F = 0x0200, 
        //! log data rate change  
        MASK_CHANGE_DATA_RATE = 0x0400, 
        //! log simulation of soft trigger event
        MASK_SOFT_TRIGGER = 0x0800, 
        //! log user change parameter event ((Dis)Connect Antenna NFC, )
        MASK_USER_EVENTS = 0x1000, 
        //! like 0x01FF (missing MASK_USER_EVENTS) 
        MASK_ALL_EXCEPT_8_SUB = 0x0001,
        ALL = MASK_ALL_MOD_EVENTS,
        ALL_SPY_TYPES = MASK_ALL_MOD_EVENTS,
        ClAll = MASK_ALL_MOD_EVENTS,
        EClAll = MASK_ALL_MOD_EVENTS,
        eAllBits = MASK_ALL_MOD_EVENTS,
        FIELD_DETECT = MASK_FC_DETECT,
        NO_COLISION = 0x0002,
        CL_COMMON_EVENT = 0x2000,
        CLA_ANALOG_EVENT = 0x4000,
        PCD_START = 0x10000,
        SIM_END = 0x20000,
        eStartOfFrame = 0x40000,
        ClErrorCodeOnly = 0x80000,
        RmwCmd = 0x100000,
        FRAME = 0x200000,
        SOF_EGT = 0x400000,
        PCD_ANTICOLLISION_ENABLED = 0x800000,
        ALL_EMV = 0x1000000,
        T4T_POLLING = 0x2000000,
        EClErrEvent = 0x4000000,
        EClPcdPiccEvent = 0x8000000,
    }
}
