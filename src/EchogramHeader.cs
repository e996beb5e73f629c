using System.Runtime.InteropServices;

namespace QUALABEX
{
    #region EchogramHeader
    /// <summary>
    /// One echogram line's header in the common form that ThreadReader.copyToStructure makes from
    /// either layout: scale values in centimetres, DepthCorrected = Depth - Heave - TideCorrection.
    /// A struct, so LinesQueue's array of headers holds a value in every slot.
    /// </summary>
    public struct EchogramHeader
    {
        public byte[] Header;
        public int Time;
        public int Depth;
        public short Draft;
        public int Index;
        public int ScaleWidth;
        public int EndOfScale;
        public byte Control;
        public short Heave;
        public short Roll;
        public short Pitch;
        public int TideCorrection;
        public int DepthCorrected;
        public short NumSamples;
        public short SampleBytes;
        public int SamplingFreq;
    }
    #endregion

    #region EchogramHeaderCEE
    /// <summary>
    /// The "#CEE" datagram header, 58 bytes, big-endian on the wire; ThreadReader.writeToBuf swaps
    /// each field in place at the offsets given here before marshalling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EchogramHeaderCEE
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Header;           // 0: "#CEE", Header[5] channel, Header[7] 'M' for metres
        public int Time;                // 8
        public short Draft;             // 12
        public uint Depth;              // 14
        public int ChannelIndex;        // 18
        public short EndOfScale;        // 22
        public short ScaleWidth;        // 24
        public int DataSourceNo;        // 26
        public int Index;               // 30: line index
        public short DisplayOverlap;    // 34
        public short Tow;               // 36
        public byte Control;            // 38: 4 when heave, roll and pitch are given
        public byte Reserved;           // 39
        public short Heave;             // 40
        public short Roll;              // 42
        public short Pitch;             // 44
        public int TideCorrection;      // 46
        public short NumSamples;        // 50
        public short SampleBytes;       // 52
        public uint SamplingFreq;       // 54
    }
    #endregion

    #region EchogramHeaderCV3
    /// <summary>
    /// The "#MK3" datagram header, 54 bytes: the "#CEE" layout without the tide correction.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct EchogramHeaderCV3
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Header;           // 0: "#MK3", Header[5] channel, Header[7] 'M' for metres
        public int Time;                // 8
        public short Draft;             // 12
        public uint Depth;              // 14
        public int ChannelIndex;        // 18
        public short EndOfScale;        // 22
        public short ScaleWidth;        // 24
        public int DataSourceNo;        // 26
        public int Index;               // 30: line index
        public short DisplayOverlap;    // 34
        public short Tow;               // 36
        public byte Control;            // 38: 4 when heave, roll and pitch are given
        public byte Reserved;           // 39
        public short Heave;             // 40
        public short Roll;              // 42
        public short Pitch;             // 44
        public short NumSamples;        // 46
        public short SampleBytes;       // 48
        public uint SamplingFreq;       // 50
    }
    #endregion
}
