// ELFSharp 2.17.3 moved Endianess from ELFSharp.ELF to the ELFSharp namespace.
global using Endianess = ELFSharp.Endianess;
