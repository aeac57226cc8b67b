/*
 * Collects the device parameter names as string constants, so callers can refer to each parameter
 * through a named constant instead of repeating a literal. The class has no state or logic. Its
 * documented entries record units, value ranges and dependencies between parameters. Because these
 * are const, each value is copied into every assembly compiled against it, so changing a string
 * also means rebuilding those assemblies.
 */
namespace NORNEVO
{
    /// <summary>
    /// 参数命名定义
    /// </summary>
    public class LCF_ParameterDefine
    {
        /// <summary>
        /// 曝光时间 单位：us
        /// </summary>
        public const string PARAM_EXPOSURE_TIME = "exposure_time";
        /// <summary>
        /// 曝光模式 0-普通曝光(使用exposure_time) 1-均衡曝光(使用light_intensity)
        /// </summary>
        public const string PARAM_EXPOSURE_MODE = "exposure_mode";
        /// <summary>
        /// 均衡曝光设置目标值 0~255 当曝光模式为均衡曝光时有效
        /// </summary>
        public const string PARAM_LIGHT_INTENSITY = "light_intensity";
        /// <summary>
        /// 轮廓数据查找的阈值 
        /// </summary>
        public const string PARAM_COUNTOUR_LINE_THRESHOLD = "countour_line_threshold";
        /// <summary>
        /// 缓存采集的高度数据的轮廓查找阈值
        /// </summary>
        public const string PARAM_CACHE_COUNTOUR_THRESHOLD = "cache_countour_threshold";
        /// <summary>
        /// 帧频控制模式 0-内部 1-外部 (暂时不用)
        /// </summary>
        public const string PARAM_FRAME_RATE_CONTROL = "frame_rate_control";
        /// <summary>
        /// 帧频 内部帧频有效 需要根据型号 设置帧周期尽量不小于 轮廓提取时间 x_count*(0.160)+580us
        /// </summary>
        public const string PARAM_FRAME_RATE = "frame_rate";
        /// <summary>
        /// The frame_rate note's formula depends on this value: an x_count of 2048 gives 2048 ×
        /// 0.160 + 580 = 907.68 us as the lower bound for the frame period. x_range is also bounded
        /// by it, from 0 to x_count.
        /// </summary>
        public const string PARAM_X_COUNT = "x_count";
        public const string PARAM_SIGNAL_LEN = "signal_len";
        /// <summary>
        /// From here to refractive_cal, each value is the constant name in lower case with PARAM_
        /// dropped, except the entries noted below.
        /// </summary>
        public const string PARAM_T_MEDIAN_FILTER = "t_median_filter";
        /// <summary>
        /// This is the counter key paired with t_median_filter.
        /// </summary>
        public const string PARAM_CLEAR_T_MEDIAN_FILTER_CNT = "clear_t_median_filter_cnt";
        public const string PARAM_T_MOVING_AVG_FILTER = "t_moving_avg_filter";
        /// <summary>
        /// The counter for t_moving_avg_filter is clear_t_avg_filter_cnt, not
        /// clear_t_moving_avg_filter_cnt, so it can't be built by adding clear_ and _cnt to the
        /// filter key.
        /// </summary>
        public const string PARAM_CLEAR_T_AVG_FILTER_CNT = "clear_t_avg_filter_cnt";
        public const string PARAM_S_MEDIAN_FILTER = "s_median_filter";
        public const string PARAM_S_MOVING_AVG_FILTER = "s_moving_avg_filter";
        /// <summary>
        /// One exception to the naming pattern: the value inserts "filter"
        /// ("s_moving_avg_filter_z_thre"), so code comparing text must use the value, not the
        /// constant name.
        /// </summary>
        public const string PARAM_S_MOVING_AVG_Z_THRE = "s_moving_avg_filter_z_thre";
        public const string PARAM_ENCODER_DIV_MODE = "encoder_div_mode";
        /// <summary>
        /// This key pairs with encoder_div_mode above; the two differ only by the _mode suffix.
        /// </summary>
        public const string PARAM_ENCODER_DIV = "encoder_div";
        public const string PARAM_INVALID_SIGNAL_THRESHOLD = "invalid_signal_threshold";
        public const string PARAM_CALCULATE_THRESHOLD = "calculate_threshold";
        public const string PARAM_GAIN = "gain";
        public const string PARAM_HDR = "hdr";
        /// <summary>
        /// The keys from hdr down to hdr_sat_remove_len share the hdr_ prefix. hdr_intensity_select
        /// further down also uses that prefix, but it is not in this block.
        /// </summary>
        public const string PARAM_HDR_MULTI_EXP = "hdr_multi_exp";
        public const string PARAM_HDR_MINI_EXP_TIME = "hdr_mini_exp_time";
        public const string PARAM_HDR_CMOS = "hdr_cmos";
        public const string PARAM_HDR_SAT_REMOVE_LEN = "hdr_sat_remove_len";
        public const string PARAM_TRIGGER_MODE = "trigger_mode";
        public const string PARAM_BINNING_MODE = "binning_mode";
        public const string PARAM_MEASURE_MODE = "measure_mode";
        public const string PARAM_REMOVE_INVALID_SIGNAL = "remove_invalid_signal";
        public const string PARAM_IP_ADDR = "ip_addr";
        public const string PARAM_PORT_NUMBER = "port_number";
        public const string PARAM_MAX_FRAME_RATE = "max_frame_rate";
        public const string PARAM_IS_TRIGGER_PASS = "is_trigger_pass";
        /// <summary>
        /// This key pairs with is_trigger_pass; one is a flag name and the other a count.
        /// </summary>
        public const string PARAM_TRIGGER_PASS_COUNT = "trigger_pass_count";
        public const string PARAM_STREAM_OUT = "stream_out";
        public const string PARAM_CONTROLER_FW_VERSION = "controler_fw_version";
        public const string PARAM_SDK_VERSION = "sdk_version";
        public const string PARAM_SENSOR_FW_VERSION = "sensor_fw_version";
        /// <summary>
        /// The value keeps SN in upper case ("sensor_SN"), unlike the all-lower-case pattern
        /// elsewhere; controler_SN and camera_SN below do the same.
        /// </summary>
        public const string PARAM_SENSOR_SN = "sensor_SN";
        public const string PARAM_CONTROLER_SN = "controler_SN";
        public const string PARAM_CAMERA_SN = "camera_SN";
        public const string PARAM_CAMERA_FW_VERSION = "camera_fw_version";
        /// <summary>
        /// The value is spelled "cache_contour_count", while the threshold key above is
        /// "cache_countour_threshold", so the two can't be matched by a shared prefix.
        /// </summary>
        public const string PARAM_CACHE_CONTOUR_COUNT = "cache_contour_count";
        public const string PARAM_CACHE_CAPACITY = "cache_capacity";
        public const string PARAM_X_INTERVAL = "x_interval";
        public const string PARAM_ENCODER_INPUT_MODE = "encoder_input_mode";
        public const string PARAM_HEART_BEAT_TIMEOUT = "heart_beat_timeout";
        public const string PARAM_BARYCENTER_DATA = "barycenter_data";
        public const string PARAM_MAX_INTERPOLATION_POINT = "max_interpolation_point";
        /// <summary>
        /// This key pairs with max_interpolation_point; the two share a prefix.
        /// </summary>
        public const string PARAM_MAX_INTERPOLATION_THICKNESS = "max_interpolation_thickness";
        public const string PARAM_SIGNAL_NUMBER_LIMIT = "signal_number_limit";
        public const string PARAM_CAL_POINTS_THRESHOLD = "cal_points_threshold";
        /// <summary>
        /// The keys down to morph_close_2d all end in _2d, and the ones named filter or morph come
        /// in pairs with a _sigma, _z_thre or plain variant.
        /// </summary>
        public const string PARAM_MEDIAN_FILTER_2D = "median_filter_2d";
        public const string PARAM_AVG_FILTER_2D = "avg_filter_2d";
        public const string PARAM_AVG_FILTER_SIGMA_S_2D = "avg_filter_sigma_s_2d";
        public const string PARAM_AVG_FILTER_SIGMA_DIFF_2D = "avg_filter_sigma_diff_2d";
        public const string PARAM_MORPH_OPEN_2D = "morph_open_2d";
        public const string PARAM_MORPH_OPEN_Z_THRE_2D = "morph_open_z_thre_2d";
        public const string PARAM_MORPH_CLOSE_SIGMA_2D = "morph_close_sigma_2d";
        public const string PARAM_MORPH_CLOSE_2D = "morph_close_2d";
        /// <summary>
        /// The fft2 keys come in _w/_h pairs, one pair for intensity and one for height.
        /// </summary>
        public const string PARAM_INTENSITY_FFT2_W = "intensity_fft2_w";
        public const string PARAM_INTENSITY_FFT2_H = "intensity_fft2_h";
        public const string PARAM_HEIGHT_FFT2_W = "height_fft2_w";
        public const string PARAM_HEIGHT_FFT2_H = "height_fft2_h";
        public const string PARAM_OUTPUT_PIN_STATE = "output_pin_state";
        /// <summary>
        /// Paired with output_pin_state above.
        /// </summary>
        public const string PARAM_INPUT_PIN_STATE = "input_pin_state";
        public const string PARAM_REFRACTIVE_INDEX_FILE = "refractive_index_file";
        /// <summary>
        /// Several documented keys below (cluster_filter_min_len, cluster_filter_distance_z,
        /// light_overpower, trim_edges_filter and intensity_cal) state that their data is valid
        /// only once refractive_cal is set to 1.
        /// </summary>
        public const string PARAM_REFRACTIVE_CAL = "refractive_cal";
        /// <summary>
        /// 外部触发模式下,触发脉冲是以1线宽计算还是以像素计算 0-线宽 1-像素 (暂时不用)
        /// </summary>
        public const string PARAM_EXTERNAL_TRIGGER_MODE = "external_trigger_mode";
        /// <summary>
        /// 搜索轮廓高度范围 单位:正整数 demo: 0-1456
        /// </summary>
        public const string PARAM_Z_RANGE = "z_range";
        /// <summary>
        /// x方向采样倍数,每个倍数表示1线宽
        /// </summary>
        public const string PARAM_X_SUBSAMPLE = "x_subsample";
        /// <summary>
        /// x方向实际范围(以线宽为单位) 0-x_count，与X_INVALID_LEFT,X_INVALID_RIGHT 冲突的话都会生效,如果不想影响x范围就设置个较大的x_invalid_left  相当于反向对x_range求余
        /// </summary>
        public const string PARAM_X_RANGE = "x_range";
        /// <summary>
        /// 保留x坐标的方向 0-x_min--x_max 1--x_max--x_min (暂时不用)
        /// </summary>
        public const string PARAM_X_REDUCE_DIR = "x_reduce_dir";
        /// <summary>
        /// 高度方向采样倍数 需要计算,假如线宽30um,z_subsample=30000000/第一个线宽
        /// </summary>
        public const string PARAM_Z_SUBSAMPLE = "z_subsample";
        /// <summary>
        /// 光强图是否锐化 0-关闭 1-打开(暂时不用)
        /// </summary>
        public const string PARAM_INTENSITY_SHARPEN = "intensity_sharpen";
        /// <summary>
        /// 触发信号是否输出 0-关闭 1-打开
        /// </summary>
        public const string PARAM_TRIGGER_SYNC_OUT = "trigger_sync_out";
        /// <summary>
        /// 图像平滑过滤卷积核尺寸 1 3 5 7 9 11 单位：像素 (暂时不用)
        /// </summary>
        public const string PARAM_SIGNAL_SMOOTH_LEN = "signal_smooth_len";
        /// <summary>
        /// 光强图是否重采样 0-关闭 1-打开 (暂时不用)
        /// </summary>
        public const string PARAM_INTENSITY_RESAMPLE = "intensity_resample";
        /// <summary>
        /// IO去抖时间 真实IO设置会除以2 perfect/white_surface型号无意义
        /// </summary>
        public const string PARAM_IO_DEBOUNCE_TIME = "io_debounce_time";
        /// <summary>
        /// 过滤上一帧第一轮廓与当前帧高度差大于该值且长度小于MISSING_FIRST_LAYER_MIN_LEN的信号
        /// </summary>
        public const string PARAM_MISSING_FIRST_LAYER_MIN_DIST = "missing_first_layer_min_dist";
        /// <summary>
        /// 过滤上一帧第一轮廓与当前帧高度差大于该值且长度小于MISSING_FIRST_LAYER_MIN_LEN的信号
        /// </summary>
        public const string PARAM_MISSING_FIRST_LAYER_MIN_LEN = "missing_first_layer_min_len";
        /// <summary>
        /// 光强数据选择 0-较弱光强 1-较强光强(暂时不用)
        /// </summary>
        public const string PARAM_INTENSITY_SELECT = "intensity_select";
        /// <summary>
        /// 滤除行方向连通区域长度 小于MIN_LENGTH并且z方向最大值 小于 computeMax-distance 的判定为无效信号并过滤作为号噪点处理（一定概率会将电路重点线条，非ROI线条滤除，可根据实际情况将MIN_LENGTH设置为0关闭）(需要refractive_cal 1以后数据有效)
        /// </summary>
        public const string PARAM_CLUSTER_FILTER_MIN_LEN = "cluster_filter_min_len";
        /// <summary>
        /// 滤除行方向连通区域长度 小于MIN_LENGTH并且z方向最大值 小于 computeMax-distance 的判定为无效信号并过滤作为号噪点处理（一定概率会将电路重点线条，非ROI线条滤除，可根据实际情况将MIN_LENGTH设置为0关闭） (需要refractive_cal 1以后数据有效)
        /// </summary>
        public const string PARAM_CLUSTER_FILTER_DISTANCE_Z = "cluster_filter_distance_z";
        /// <summary>
        /// 信号检测灵敏度 类型: 查找轮廓阈值 0默认值10 1-荧光胶 2-红色胶体(暂时不用) 3-印刷油墨(红色胶体) Perfect->Heigt Scan -> Custom(白色胶体) Perfect->Heigt Scan -> Hard(灰色胶体) Perfect->Heigt Scan -> Smooth(墨水 UV)
        /// </summary>
        public const string PARAM_SIGNAL_DETECT_SENSITIVITY = "signal_detect_sensitivity";
        /// <summary>
        /// 当PARAM_SIGNAL_DETECT_SENSITIVITY为10时该参数生效，设定灵敏度
        /// </summary>
        public const string PARAM_SIGNAL_DETECT_CUSTOM_SENSITIVITY = "signal_detect_custom_sensitivity";
        /// <summary>
        /// 光强过曝百分比{0-100} 设置后，当该像素光强是饱和光强的指定百分比时该点就被设置为无效点（看情况设置，一般0） (需要refractive_cal 1以后数据有效)
        /// </summary>
        public const string PARAM_LIGHT_OVERPOWER = "light_overpower";
        /// <summary>
        /// 在高度数据均上0填充后的边缘裁剪 0-关闭裁剪 1-打开裁剪 Perfect型号专用 (需要refractive_cal 1以后数据有效)
        /// </summary>
        public const string PARAM_TRIM_EDGES_FILTER = "trim_edges_filter";
        /// <summary>
        /// HDR模式下的光强选择 0-低光强 1-高光强
        /// </summary>
        public const string PARAM_HDR_INTENSITY_SELECT = "hdr_intensity_select";
        /// <summary>
        /// 忽略x方向左侧x_invalid_left个线宽 在输出结果中相应部分将输出无效点
        /// </summary>
        public const string PARAM_X_INVALID_LEFT = "x_invalid_left";
        /// <summary>
        /// 忽略x方向右侧x_invalid_right个线宽 在输出结果中相应部分将输出无效点
        /// </summary>
        public const string PARAM_X_INVALID_RIGHT = "x_invalid_right";
        /// <summary>
        /// 光强数据是否校正 0-显示原始光强数据 1-显示进行光强校正后的光强数据 (需要refractive_cal 1以后数据有效)
        /// </summary>
        public const string PARAM_INTENSITY_CAL = "intensity_cal";
        /// <summary>
        /// 功耗等级 0-表示综合考虑进行动态控制 1-检测效果优先 2-安全保护优先
        /// </summary>
        public const string PARAM_ENERGY_SAVING_MODE = "energy_saving_mode";
    }
}
