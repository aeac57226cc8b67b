/*
 * Return codes of a controller library, and the parameter blocks exchanged with it. Each ErrorCode
 * member carries a DescriptionAttribute with a Chinese message that a caller can read by
 * reflection to show the user. Values 0 to 7 describe success or a controller state, and every
 * negative value describes a failure. The negative codes fall into bands by the subject of their
 * messages: -1 to -38 cover device, driver and library state; -100 to -125 cover mostly files,
 * calibration and configuration; -260 to -262 cover data processing and user grade; and -400
 * covers embedded controller initialisation. The structs are plain value types whose field order
 * and widths fix their sequential memory layout.
 */
using System.ComponentModel;

namespace VeldeTor
{
    /// <summary>
    /// 控制器返回码
    /// </summary>

    public enum ErrorCode
    {
        /// <summary>
        /// Each message is reached through the DescriptionAttribute on its member rather than
        /// through the name. Taking the field named by the value's ToString, here
        /// RT_SUCCESS_TWOHWC_ANGLE for 7, and reading that attribute yields this text.
        /// </summary>
        [Description("载入出厂位移校准数据、二次位移校准数据、光谱入射角成功。")]
        RT_SUCCESS_TWOHWC_ANGLE = 7,
        [Description("载入出厂位移校准数据和光谱入射角成功。")]
        RT_SUCCESS_HWC_ANGLE = 5,
        [Description("未进行任何任何操作")]
        RT_NOTHING = 4,
        [Description("载入出厂位移校准数据和二次位移校准数据成功。")]
        RT_SUCCESS_TWOHWC = 3,
        [Description("主动停止采集任务成功。")]
        RT_SUCCESS_STOPCAPTURE = 2,
        [Description("成功。")]
        RT_SUCCESS = 1,
        [Description("控制器已完成上一次采集任务或无采集任务，等待开启采集任务指令。")]
        RT_WAITING_DEVICESTATUS = 0,
        [Description("指定控制器正在采集数据中，操作失败。")]
        RT_DEVICEGETTING = -1,
        [Description("未找到指定序列号控制器。")]
        RT_NOTFINDDEVICE = -2,
        [Description("打开或关闭控制器异常，请先断电重启控制器，然后重启软件。")]
        RT_ERROR_OPENCLOSEDEVICE = -3,
        [Description("指定序列号控制器类型非法，非本公司设备。")]
        RT_ILLEGALLY = -4,
        [Description("指定控制器已打开。")]
        RT_DEVICE_OPENED = -5,
        [Description("当前已打开控制器达到最大数量，无法再打开新控制器。")]
        RT_MAX_DEVICEOPENED = -6,
        [Description("控制器未打开，无法获取数据。")]
        RT_DEVICENOTOPEN = -7,
        [Description("控制器打开超时，请先断电重启控制器，然后重启软件。")]
        RT_OPEN_TIMEOUT = -8,
        [Description("控制器打开正常，开始采集数据异常。")]
        RT_ERROR_GETDATA = -9,
        [Description("未成功初始化传感器DLL。")]
        RT_FAILED_INITDLL = -10,
        [Description("设置参数或获取参数失败，需断电重启控制器。")]
        RT_FAILED_GETORSETPARAM = -11,
        [Description("给定参数非法。")]
        RT_INVALID_PARAM = -12,
        [Description("计算Dark条件失败。")]
        RT_ERROR_CALCDARKPARAM = -13,
        [Description("指定通道不存在或未启用。")]
        RT_INVALID_CHANNEL = -14,
        [Description("控制器关闭超时，请断电重启控制器。")]
        RT_CLOSE_TIMEOUT = -15,
        [Description("指定功能不支持。")]
        RT_NOTSUPPORT_FUNCATION = -16,
        [Description("光谱中心位置异常，dark失败。")]
        RT_ERROR_SPECTRUMCENTER = -17,
        [Description("dark时参数设置异常,Dark操作将异常结束。")]
        RT_DARK_PARAMSETFAILED = -18,
        [Description("用于厚度校准的2个波峰强度太弱，校准失败，请调节样品的位置或适当的加强增益曝光，以达到能进行厚度校准的条件。")]
        RT_PEAKS_NOTENOUGH = -19,
        [Description("控制器未进行Dark，无法获取比例。")]
        RT_DARK_DONOTWORK = -20,
        /// <summary>
        /// Values are not contiguous: -21, -22, -110, -111 and everything between -38 and -100 are
        /// undefined. An int such as -21 cast to ErrorCode therefore has no named member, ToString
        /// gives "-21", and no Description can be found for it.
        /// </summary>
        [Description("控制器设置、获取参数超时，请重试。")]
        RT_TIMEOUT_GETORSETPARAM = -23,
        [Description("数据采集超时。")]
        RT_TIMEOUT_GETDATA = -24,
        [Description("dark操作被强行停止。")]
        RT_USERSTOP_DARK = -25,
        [Description("主动停止采集任务超时，请重试。")]
        RT_TIMEOUT_STOPCAPTURE = -26,
        [Description("DLL已完成初始化无法再修改控制器类型或再次初始化DLL，请先进行反初始化DLL再执行修改控制器类型或初始化DLL操作。")]
        RT_SELECTDCTYPE_ERROR = -27,
        [Description("设置触发信号源失败，请断电重启控制器。")]
        RT_FAILED_SETTRIGGERSOURCE = -28,
        [Description("未找到匹配的加密狗。")]
        RT_INVALID_DOG = -29,
        [Description("USB一代控制器初始化失败，请检查是否已安装USB一代最新版驱动。")]
        RT_FAILED_INITUSB1 = -30,
        [Description("以太网控制器初始化失败，请检查是否已安装以太网版本驱动。")]
        RT_FAILED_INITETHERNET = -31,
        [Description("USB二代控制器初始化失败，请检查是否已安装USB二代最新版驱动。")]
        RT_FAILED_INITUSB2 = -32,
        [Description("控制器采集原始数据异常，请断电重启控制器。")]
        RT_FAILED_CAPTURERSCDATA = -33,
        [Description("控制器释放采集数据内存异常，请断电重启控制器。")]
        RT_FAILED_FREEMEMORY = -34,
        [Description("加密狗关闭异常，请关闭软件后拔插解密狗，然后重启软件。")]
        RT_FAILED_CLOSEDOG = -35,
        [Description("给定设备句柄无效。")]
        RT_INVALID_HANDLE = -36,
        [Description("设备连接异常，USB接口类型控制器有可能是USB接口电压不稳，以太网接口类型控制器有可能是数据线连接不稳或千兆网口性能欠佳。")]
        RT_CONNECTERROR_DEVICE = -37,
        [Description("DLL反初始化异常，请将控制器断电重启后再试。")]
        RT_ERROR_UNINITDLL = -38,
        [Description("文件类型不匹配。")]
        RT_MISMATCH_FILETYPE = -100,
        [Description("在指定文件中未找到与指定序列号控制器及通道匹配的数据。")]
        RT_NOTFIND_CHANNELDATA = -101,
        [Description("文件访问失败，请检查该文件是否被占用。")]
        RT_FAILED_OPENFILE = -102,
        [Description("给定路径文件不存在。")]
        RT_FILE_INEXISTENCE = -103,
        [Description("加载文件发现异常，请重启软件。")]
        RT_ERROR_LOADDATAFROMFILE = -104,
        [Description("保存配置到文件失败。")]
        RT_ERROR_SAVEPARAM = -105,
        [Description("无有效控制器配置数据可保存。")]
        RT_ERROR_NOPARAMTOSAVE = -106,
        [Description("Dark参数组数量异常请重新Dark。")]
        RT_OVER_DARKCOUNT = -107,
        [Description("从文件载入Dark数据失败，请执行Dark操作。")]
        RT_FAILED_LOADDARK = -108,
        /// <summary>
        /// Per its message, stored dark data matches only gain 0 or an even gain, so a current gain
        /// of 3 ends in this code.
        /// </summary>
        [Description("当前参数无匹配Dark数据，请确保当前使用增益为0或2的倍数。")]
        RT_FAILED_MATCHDARK = -109,
        [Description("无匹配的材质校准数据。")]
        RT_MISMATCH_MATERIAL = -112,
        /// <summary>
        /// The message puts the material library limit at 500 entries; a file holding 501 yields
        /// this code.
        /// </summary>
        [Description("给定文件材质库数量超出限制，最多500种。")]
        RT_OVER_MATERIALCOUNT = -113,
        /// <summary>
        /// The message puts the path limit at 2000 characters, so a 2001-character path is rejected
        /// with this code.
        /// </summary>
        [Description("文件路径长度超过最大限制，目前最大限制长度为2000个字符。")]
        RT_OVER_FILELENGTH = -114,
        [Description("保存修改后的控制器参数前，未成功载入通道有效参数，无法保存，如需保存需至少成功载入一次控制器参数。")]
        RT_FILE_INVALIDLOAD = -115,
        [Description("未载入控制器出厂校准数据，无法进行二次位移校准数据计算或保存。")]
        RT_CALIBRATION_NOTLOAD = -116,
        [Description("给定二次校准数组非法，请检查给定数据有效性。")]
        RT_INVALID_RSCDATA = -117,
        [Description("保存位移二次校准数据失败，请确认hwc文件未被其他程序占用。")]
        RT_FAILED_SAVEDISTANCE2 = -118,
        [Description("二次校准结果值与出厂校准数据偏离超过最大比例，二次校准值无效。")]
        RT_INVALID_DISTANCE2VALUE = -119,
        [Description("二次校准数据不存在，无法获取或选择使用。")]
        RT_NOTEXIST_DISTANCE2 = -120,
        [Description("Dark数据存档失败，请检查控制器配置文件是否被删除。")]
        RT_ERROR_SAVEDARKDATA = -121,
        [Description("DLL路径获取异常，请缩短当前程序路径长度或更换程序文件到其他路径重试。 ")]
        RT_ERROR_DLLPATH = -122,
        [Description("工作模式错误。")]
        RT_ERROR_WORKMODE = -123,
        [Description("该参数关联模式错误，无法设置该参数，需要先修改为正确的模式才能设置该参数。")]
        RT_MODE_ERROR_SET_PARAM = -124,
        [Description("DLL内部开启线程失败。")]
        RT_ERROR_CREATE_THREAD = -125,
        /// <summary>
        /// The codes jump from -125 to -260, so this band is separate from the file and calibration
        /// band above it.
        /// </summary>
        [Description("滤波功能异常，请检查相关参数设置是否合法。 ")]
        RT_GAUSSFILTERTHREEFACTORY_ERROR = -260,
        [Description("去极值功能异常，请检查相关参数设置是否合法。 ")]
        RT_EXTREMEDATAPROCESS_ERROR = -261,
        [Description("用户等级太低，此函数拒绝执行。 ")]
        RT_LOW_USERGRADE = -262,
        [Description("嵌入式控制器初始化失败，请检查是否缺少必要DLL文件。")]
        RT_FAILED_INITEBD = -400,
    }


    /// <summary>
    ///匹配通道ID
    /// </summary>
    public struct DCCHIdx
    {
        /// <summary>
        /// Two index pairs, read as dc1 with ch1 and dc2 with ch2. Reordering the fields changes
        /// the struct's layout.
        /// </summary>
        public int dc1;
        public int ch1;
        public int dc2;
        public int ch2;
    }


    /// <summary>
    /// 外部干扰过滤参数
    /// </summary>
    public struct CompositeFilter
    {
        public int PTDif;
        public int HWidthThd;
        public int MinRef2;
        public char BLValidRa;
        public char BLAngleRange;
        public char AngleThd2;
        public char data0;
    }



    /// <summary>
    /// 两个位移求差厚度参数结构体
    /// </summary>
    public struct DifThicknessCalibration
    {
        /// <summary>
        ///理论厚度，单位微米
        /// </summary>
        public uint standardTK;
        /// <summary>
        /// data0 takes offsets 4 to 7, so calibrationK starts at offset 8 and the whole struct is
        /// 16 bytes.
        /// </summary>
        public uint data0;
        /// <summary>
        ///  两个位移求差厚度计算系数
        /// </summary>
        public double calibrationK;

    }

    /// <summary>
    /// Five floats at offsets 0, 4, 8, 12 and 16 give a 20-byte block with no gaps. The fields are
    /// private and the struct declares no members, so outside code can only pass or copy it whole.
    /// </summary>
    public struct DistanceProperty
    {
        private float fLRange;
        private float fStartWave;
        private float fEndWave;
        private float fLRangeTop;
        private float fLRangeBottom;
    }

    /// <summary>
    /// 绿光功率反馈参数
    /// </summary>
    public struct AEGParam
    {
        /// <summary>
        ///实际绿光功率控制
        /// </summary>
        public byte AEGMode;
        /// <summary>
        /// data0 to data2 fill offsets 1 to 3 behind AEGMode, so AEGRa starts at offset 4 and the
        /// struct totals 20 bytes.
        /// </summary>
        public byte data0;
        public byte data1;
        public byte data2;
        public float AEGRa;
        public float VIRangeRa0;
        public float VIRangeRa1;
        public int AEGRefFps;
    }

    /// <summary>
    /// 电机参数
    /// </summary>
    public struct AxisParam
    {
        /// <summary>
        /// Offsets: the four floats take 0 to 15, subdivide sits at 16, pulWidth at 20, pitch at
        /// 24, the four bytes at 28 to 31 and data3 at 32, for 36 bytes in total.
        /// </summary>
        public float accLm;
        public float decLm;
        public float velLm;
        public float ratio;
        public int subdivide;
        public int pulWidth;
        public float pitch;

        public byte cEncoder;
        public byte cSwitchHLevel;
        public byte data0;
        public byte data1;

        public float data3;
    }


    /// <summary>
    /// 非正态分布噪声过滤参数
    /// </summary>
    public struct EDPParam
    {
        /// <summary>
        /// 比较两个波峰间距的厚度数据的角度阈值
        /// </summary>
        public float angle;
        /// <summary>
        /// 无效数目阈值
        /// </summary>
        public int invalidCount;
        /// <summary>
        /// 参考波峰的光强阈值 0x0-x08000
        /// </summary>
        public int refCount1;
        /// <summary>
        /// 是否使用；0x0-不使用； 0xFF-使用
        /// </summary>
        public byte use;
        /// <summary>
        /// These three bytes follow use at offset 12 and round the struct up to 16 bytes (4 + 4 + 4
        /// + 1 + 3).
        /// </summary>
        public byte data1;
        public byte data2;
        public byte data3;
    }

    /// <summary>
    /// 离群值过滤参数
    /// </summary>
    public struct ExtremeDataParam
    {
        /// <summary>
        /// 是否使用；0x0-不使用； 0xFF-使用
        /// </summary>
        public byte use;
        /// <summary>
        /// 模式0= 直接剔除； 模式1=剔除临近+数据拟合
        /// </summary>
        public byte mode;
        /// <summary>
        /// 数据拟合模式0= 取临近值; 模式1=均值替换
        /// </summary>
        public byte fittedMode;
        /// <summary>
        /// data0 completes the four leading bytes so that refPoint sits at offset 4. With the two
        /// floats, data1 and data2, the struct is 24 bytes.
        /// </summary>
        public byte data0;
        /// <summary>
        /// 参考波峰
        /// </summary>
        public int refPoint;
        /// <summary>
        /// 同一峰值点相隔阈值
        /// </summary>
        public float HThreshold;
        /// <summary>
        /// 厚度结果是否有效信心水平
        /// </summary>
        public float validRa;
        public int data1;
        public int data2;
    }

    /// <summary>
    /// 厚度滤波参数
    /// </summary>
    public struct FilterParam
    {
        /// <summary>
        /// 是否使用；0x0-不使用； 0xFF-使用
        /// </summary>
        public byte use;
        /// <summary>
        /// 滤波模式 0=均值滤波； 其他模式待添加
        /// </summary>
        public byte mode;
        /// <summary>
        /// data0 and data1 fill offsets 2 and 3, so count starts at offset 4, giving an 8-byte
        /// struct.
        /// </summary>
        public byte data0;
        public byte data1;
        public int count;
    }

    /// <summary>
    /// 无效数据插值参数
    /// </summary>
    public struct InvalidDataFitParam
    {
        /// <summary>
        /// 插值模式 0=取临近值； 1=取平均值
        /// </summary>
        public byte mode;
        /// <summary>
        /// data0 to data2 pad out to offset 4, where limitCount starts, for a total size of 8
        /// bytes.
        /// </summary>
        public byte data0;
        public byte data1;
        public byte data2;
        public int limitCount;
    }
}
