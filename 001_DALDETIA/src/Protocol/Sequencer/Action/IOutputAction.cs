/*
 * Two small enumerations: EOutputState is a bare low/high pair, while EParitySet carries display
 * names through EnumTypeConverter, and since Auto is 0 it is the default value.
 */
using System;
using System.ComponentModel;
using MPModel.Tools.Enums;

namespace DALDETIA.Protocol.Sequencer.Action
{
    public enum EOutputState : int
    {
        Low = 0x00,
        High = 0x01
    }

    [TypeConverter( typeof( EnumTypeConverter ) )]
    public enum EParitySet : int
    {
        [EnumDisplayName( "Auto" )]
        Auto = 0x00,
        [EnumDisplayName( "Even parity" )]
        Even = 0x01,
        [EnumDisplayName( "Odd parity" )]
        Odd = 0x02,
        [EnumDisplayName( "Parity always 1" )]
        Always1 = 0x03,
        [EnumDisplayName( "Parity always 0" )]
        Always0 = 0x04
    }
}
