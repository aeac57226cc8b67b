/*
 * Declares a public colour-map enum, a public struct holding a four-byte address, and internal
 * SR7IF-prefixed enums for batch, 3D/2.5D, cyclic pattern, encoder, error codes, filters, light,
 * peak, sensitivity, trigger and X sampling. Several enums set explicit values so each member's
 * integer equals the number in its name.
 */
using System.Runtime.InteropServices;

namespace ZenviNo
{
    /// <summary>
    /// 显示色表
    /// </summary>
    public enum SHOW_COLOR_MAP
    {
        GRAY,
        SSZN_COLOR,
        RRAINTABLE,
        IRON,
    }

    internal enum SR7IF_BATCH_ON_OFF
    {
        OFF,
        ON,
    }

    internal enum SR7IF_CHANGE_3D_25D
    {
        T3D,
        T25D,
    }

    internal enum SR7IF_CYCLICAL_PATTERN
    {
        CLOSE,
        OPEN,
    }

    internal enum SR7IF_ENCODER_TYPE
    {
        E_1_1,
        E_2_1,
        E_2_2,
        E_2_4,
    }

    /// <summary>
    /// Zero is OK and every other member is negative: -1, -100, and a run from -999 to -982; an
    /// integer outside these has no named member.
    /// </summary>
    internal enum SR7IF_ERROR
    {
        SR7IF_ERROR_NOT_FOUND = -999,
        SR7IF_ERROR_COMMAND = -998,
        SR7IF_ERROR_PARAMETER = -997,
        SR7IF_ERROR_UNIMPLEMENTED = -996,
        SR7IF_ERROR_HANDLE = -995,
        SR7IF_ERROR_MEMORY = -994,
        SR7IF_ERROR_TIMEOUT = -993,
        SR7IF_ERROR_DATABUFFER = -992,
        SR7IF_ERROR_STREAM = -991,
        SR7IF_ERROR_CLOSED = -990,
        SR7IF_ERROR_VERSION = -989,
        SR7IF_ERROR_ABORT = -988,
        SR7IF_ERROR_ALREADY_EXISTS = -987,
        SR7IF_ERROR_FRAME_LOSS = -986,
        SR7IF_ERROR_ROLL_DATA_OVERFLOW = -985,
        SR7IF_ERROR_ROLL_BUSY = -984,
        SR7IF_ERROR_MODE = -983,
        SR7IF_ERROR_CAMERA_NOT_ONLINE = -982,
        SR7IF_ERROR = -1,
        SR7IF_OK = 0,
        SR7IF_NORMAL_STOP = -100,
    }

    /// <summary>
    /// 网络连接参数
    /// </summary>
    public struct SR7IF_ETHERNET_CONFIG
    {
        /// <summary>
        /// SizeConst 4 lays abyIpAddress out as exactly four inline bytes in unmanaged memory
        /// rather than as a pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] abyIpAddress;
    }

    /// <summary>
    /// OFF is 1, not 0, and every other member equals the number in its name, so
    /// default(SR7IF_FILTER_X_MEDIAN), which is 0, names no member.
    /// </summary>
    internal enum SR7IF_FILTER_X_MEDIAN
    {
        OFF = 1,
        N3 = 3,
        N5 = 5,
        N7 = 7,
        N9 = 9,
    }

    /// <summary>
    /// Values are powers of two from 1 to 64, matching each name; 0 is not a member.
    /// </summary>
    internal enum SR7IF_FILTER_X_SMOOTH
    {
        N1 = 1,
        N2 = 2,
        N4 = 4,
        N8 = 8,
        N16 = 16,
        N32 = 32,
        N64 = 64,
    }

    internal enum SR7IF_FILTER_Y_MEDIAN
    {
        OFF = 1,
        N3 = 3,
        N5 = 5,
        N7 = 7,
        N9 = 9,
    }

    internal enum SR7IF_LIGHT_CONTROL
    {
        AUTO,
        MAN,
    }

    internal enum SR7IF_PEAK_SELECT
    {
        STANDARD,
        NEAR,
        FAR,
        BE_NULL,
        CONTINUE,
        GLUE,
    }

    internal enum SR7IF_PEAK_SENSITIVITY
    {
        N_1 = 1,
        N_2 = 2,
        N_3 = 3,
        N_4 = 4,
        N_5 = 5,
    }

    internal enum SR7IF_SENSITIVITY
    {
        HIGH,
        HIGH_RANGE_1,
        HIGH_RANGE_2,
        HIGH_RANGE_3,
        HIGH_RANGE_4,
        CUSTOMIZATION,
    }

    internal enum SR7IF_TRIG_MODE
    {
        CONTINUE,
        EXT_TRIGGER,
        ENCODER,
    }

    /// <summary>
    /// As with the median filters, OFF is 1 and the other members equal their factor, so 0 is not a
    /// member.
    /// </summary>
    internal enum SR7IF_X_SAMPLING
    {
        OFF = 1,
        X2 = 2,
        X4 = 4,
        X8 = 8,
        X16 = 16,
    }
}
