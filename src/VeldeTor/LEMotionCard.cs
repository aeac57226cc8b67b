/*
 * Declares the managed entry points into the native ConfocalDLL_x64.dll motion-card library, plus
 * two small helper types. AxisGroup names a run of axes, LEMotionCard maps each exported LE_*
 * function by P/Invoke, and LEReturnValue turns an enum value into its Description text. Each
 * LEMotionCard method is extern, so a call goes straight to the DLL with no managed-side checks.
 * Most calls take an axis index and a trailing card handle that defaults to 0. Results come back
 * as an int or bool return value, or through ref parameters and caller-allocated arrays.
 */
using System;
using System.Runtime.InteropServices;

namespace VeldeTor
{
    /// <summary>
    /// 轴组定义（组、起始轴号、轴数量）；初始化轴用VeldeTor.cs中的AxisParam结构
    /// </summary>
    public class AxisGroup
    {
        // group为1代表普通使用，为2为高级使用
		public int group;
        // 轴号，从0开始计数
		public int start_axis;     
        // 使用轴的数量
		public int num_axis;           

		/// <summary>
		/// Fixes group to 1 and num_axis to 1, so an instance built here covers exactly one axis
		/// whose index is axisId. For example, new AxisGroup(3) gives group 1, start_axis 3 and
		/// num_axis 1. All three fields are public and can be changed afterwards.
		/// </summary>
		public AxisGroup(int axisId)     
       {
            group = 1;
            start_axis = axisId;
            num_axis = 1;
			}
    };

	/// <summary>
	/// xxx函数为实际运动接口命令，需在初始化运动卡后才可使用
	/// MoveVelocity为以脉冲为单位进行速度控制
	/// MoveVelocityUM为以um为单位进行速度控制
	/// MoveVelocityMM为以mm为单位进行速度控制
	/// 
	/// MoveAbsolute为以脉冲为单位进行绝对位置控制
	/// MoveAbsoluteUM为以um为单位进行绝对位置控制
	/// MoveAbsoluteMM为以mm为单位进行绝对位置控制
	/// 
	/// MoveRelative为以脉冲为单位进行相对位置控制
	/// MoveRelativeUM为以um为单位进行相对位置控制
	/// MoveRelativeMM为以mm为单位进行相对位置控制
	/// 
	/// MoveMultiAxis为以脉冲为单位进行多轴插补运动
	/// MoveMultiAxisUM为以um为单位进行多轴插补运动
	/// MoveMultiAxisMM为以mm为单位进行多轴插补运动
	/// 
	/// CheckMoveFinishUM为检测当前轴是否运动到位，且获取当前位置（um）
	/// 
	/// SetAxisAcc为设置轴的加速度
	/// GetAxisAcc为获取轴的加速度
	/// SetAxisVel为设置轴速度
	/// GetAxisVel为获取轴速度
	/// SetAxisVelP为设置轴速度（硬件单位）
	/// GetAxisVelP为获取轴速度（硬件单位）
	/// 
	/// GetAxisStatus为获取轴当前状态
	/// GetAxisPos为获取以脉冲为单位的轴当前位置
	/// GetAxisPosUM为被去以um为单位的轴当前位置
	/// GetAxisPosMM为获取以mm为单位的轴当前位置
	/// ClearFIFO为清空FIFO
	/// StopMove为停止单轴
	/// CheckStop为检查轴是否停止
	/// WaitAxisMoveFinish为等待轴运动到位
	/// ClearAxisPos为清除轴位置数据
	/// ReadPosLockCount为获取轴门型函数的curCmp计数
	/// ClearPosLockCount为清除门型函数计数
	/// SetPosLockParam为写门型函数参数
	/// EnablePosLock为使能关闭门型函数
	/// GetPosLockParam为读门型函数参数
	/// SetLocVal为设置加工开始及结束位置
	/// GetLocVal为获取加工开始和结束位置置
	/// SetAxisPos为设置轴位置
	/// EnableLinearComp为启动线性补偿
	/// ClearAxisError为清除轴错误状态
	/// GetLatchPos为获取LinearComp,opcCompRecord,MoveUdm,MoveUdmMult构造的点云
	/// SetGearFree为电子齿轮按比例运动
	/// ReleaseGearFree为清除电子齿轮运动
	/// SetDOBit为用于扩展IO卡置位
	/// GetDOBit为扩展IO卡读取数字信号量
	/// GetDIBit为扩展IO卡读取数字信号量
	/// GetAxisError为读取Error寄存器的值
	/// GetLinearCompStatus为获取线性比较功能开启状态
	/// SaveLCParamFlash为保存线性比较参数
	/// ResetProCount为线性比较输出脉冲计数置位
	/// GetProCount为读取线性比较输出脉冲计数
	/// ResetCard为复位控制卡
	/// </summary>
	internal class LEMotionCard
	{
		/// <summary>
		/// CharSet.Unicode marshals pSN as two-byte UTF-16 characters, and [In, Out] copies both
		/// arrays back after the call returns. The native side receives only pointers, so maxCount
		/// is the only size it is given, and each array must be allocated by the caller before the
		/// call.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetMotionCardsMessage",CharSet=CharSet.Unicode)]
		public static extern int LE_GetMotionCardsMessage([In, Out] int[] pHandle, [In,Out] char[] pSN, int maxCount);

		/// <summary>
		/// AxisParam is the struct in VeldeTor.cs, passed by value as its 36-byte block. Axis calls
		/// below target a card through handle, which defaults to 0 for a single-card setup.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_InitAxis")]
		public static extern int LE_InitAxis(AxisParam axisParam, int axis ,int handle = 0);
		/// <summary>
		/// Unlike the int-returning move calls, this returns bool, which P/Invoke marshals by
		/// default as a four-byte Win32 BOOL. The homing mode is passed as a single byte, and the
		/// two velocities and the offset are passed as floats.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_AxisOrigin")]
		public static extern bool LE_AxisOrigin(int axis, byte mode, float lowVel , float highVel , float offset, int handle = 0);

		/// <summary>
		/// The three velocity entry points share one signature and differ only in the unit of vel.
		/// Calling the wrong variant compiles without error and silently scales the speed.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveVelocity")]
		public static extern int LE_MoveVelocity(int axis, float vel, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveVelocityUM")]
		public static extern int LE_MoveVelocityUM(int axis, float vel, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveVelocityMM")]
		public static extern int LE_MoveVelocityMM(int axis, float vel, int handle = 0);

		/// <summary>
		/// Positions travel as float, which holds integers exactly only up to 16,777,216. For
		/// example, a pulse target of 16,777,217 reaches the DLL as 16,777,216.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveAbsolute")]
		public static extern int LE_MoveAbsolute(int axis, float endPos, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveAbsoluteUM")]
		public static extern int LE_MoveAbsoluteUM(int axis, float endPos, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveAbsoluteMM")]
		public static extern int LE_MoveAbsoluteMM(int axis, float endPos, int handle = 0);

		/// <summary>
		/// Has the same signature as LE_MoveAbsolute, so swapping the two changes a target into an
		/// offset from the current position with no compiler error.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveRelative")]
		public static extern int LE_MoveRelative(int axis, float endPos, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveRelativeUM")]
		public static extern int LE_MoveRelativeUM(int axis, float endPos, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveRelativeMM")]
		public static extern int LE_MoveRelativeMM(int axis, float endPos, int handle = 0);

		/// <summary>
		/// Arrays reach native code as bare pointers, so axisCount is the only length passed. Both
		/// axisArray and pTgPos need at least axisCount entries, with the target for axisArray[i]
		/// at pTgPos[i].
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveMultiAxis")]
		public static extern int LE_MoveMultiAxis(int axisCount, int[] axisArray, float[] pTgPos, bool blockEn, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveMultiAxisUM")]
		public static extern int LE_MoveMultiAxisUM(int axisCount, int[] axisArray, float[] pTgPos, bool blockEn, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_MoveMultiAxisMM")]
		public static extern int LE_MoveMultiAxisMM(int axisCount, int[] axisArray, float[] pTgPos, bool blockEn, int handle = 0);

		/// <summary>
		/// The current position comes back through curPos as a float in um, separately from the int
		/// return value.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_CheckMoveFinishUM")]
		public static extern int LE_CheckMoveFinishUM(int axis,ref float curPos,int handle = 0);

		/// <summary>
		/// The acceleration and velocity getters write through ref float and leave the returned int
		/// for status. Each setter takes its value by value in the same unit that its matching
		/// getter reports.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetAcc")]
		public static extern int LE_SetAcc(int axis, float acc, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetAcc")]
		public static extern int LE_GetAcc(int axis, ref float acc, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetVel")]
		public static extern int LE_SetVel(int axis, float vel, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetVel")]
		public static extern int LE_GetVel(int axis, ref float vel, int handle = 0);
		/// <summary>
		/// The Pulse variants carry velocity in hardware units, as the class summary calls them,
		/// rather than the units used by LE_SetVel and LE_GetVel.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetVelPulse")]
		public static extern int LE_SetVelPulse(int axis, float velP, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetVelPulse")]
		public static extern int LE_GetVelPulse(int axis, ref float velP , int handle = 0);

		/// <summary>
		/// Takes no out parameter, so the axis status is the int return value itself.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetAxisStatus")]
		public static extern int LE_GetAxisStatus(int axis, int handle = 0);
		/// <summary>
		/// The pulse position is written as an int through axisPos, while the UM and MM variants
		/// below write a float.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetPos")]
		public static extern int LE_GetPos(int axis, ref int axisPos, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetPosUM")]
		public static extern int LE_GetPosUM(int axis, ref float axisPosUM, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetPosMM")]
		public static extern int LE_GetPosMM(int axis, ref float axisPosMM, int handle = 0);

		/// <summary>
		/// Takes a buffer index rather than an axis index.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ClearFIFO")]
		public static extern int LE_ClearFIFO(int bufferIdx, int handle = 0);

		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_StopMove")]
		public static extern int LE_StopMove(int axis, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_CheckStop")]
		public static extern int LE_CheckStop(int axis ,int handle = 0);
		/// <summary>
		/// Blocks until the DLL returns. timeOut is passed through as an int with no conversion on
		/// this side.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_WaitAxisMoveFinish")]
		public static extern int LE_WaitAxisMoveFinish(int axis, int timeOut , int handle = 0);

		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ClearAxisPos")]
		public static extern int LE_ClearAxisPos(int axis, int handle = 0);

		/// <summary>
		/// Takes only a card handle, so this count is kept per card rather than per axis.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ReadPosLockCount")]
		public static extern int LE_ReadPosLockCount(int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ClearPosLockCount")]
		public static extern bool LE_ClearPosLockCount(int handle = 0);

		/// <summary>
		/// Both the set and get calls pass a caller-allocated byte array with no length, so the
		/// buffer must be as large as the native side reads or writes. The meaning of the bytes is
		/// fixed inside the DLL.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetPosLockParam")]
		public static extern bool LE_SetPosLockParam([In, Out] byte[] llParam, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_EnablePosLock")]
		public static extern bool LE_EnablePosLock(bool isEnable, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetPosLockParam")]
		public static extern bool LE_GetPosLockParam([In, Out] byte[] llParam, int handle = 0);

		/// <summary>
		/// The trailing optional parameters mean LE_SetLocVal(loc, val) targets axis 0 on handle 0
		/// with bSmall true. Because handle comes before bSmall, passing bSmall false needs either
		/// explicit axis and handle values or a named argument.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetLocVal")]
		public static extern bool LE_SetLocVal(int loc, int val, int axis=0, int handle = 0, bool bSmall = true);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetLocVal")]
		public static extern bool LE_GetLocVal(int loc,ref int val,int axis = 0, int handle = 0);

		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetAxisPos")]
		public static extern int LE_SetAxisPos(int axis, int pos, int handle = 0);

		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_EnableLinearComp")]
		public static extern bool LE_EnableLinearComp(bool isEnable, int handle = 0);

		/// <summary>
		/// Returns void, so callers get no status and must read LE_GetAxisError to see the result.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ClearAxisError")]
		public static extern void LE_ClearAxisError(int axis, int handle = 0);
		/// <summary>
		/// realCount is passed by reference, so the native call can report how many values it
		/// wrote. maxCnt is the only size it receives for pData.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetLatchPos")]
		public static extern bool LE_GetLatchPos(float[] pData, int maxCnt, ref int realCount, int handle = 0);
		/// <summary>
		/// Ra is marshaled as an eight-byte double, unlike the float values used by the other
		/// calls.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetGearFree")]
		public static extern bool LE_SetGearFree(int mainAxis, int subAxis, double Ra, int sourceType, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ReleaseGearFree")]
		public static extern bool LE_ReleaseGearFree(int subAxis, int handle = 0);
		/// <summary>
		/// The three DO/DI calls put the value first and the index second, and group defaults to 1.
		/// The getters return the bit through ref short and keep the bool return for success.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SetDOBit")]
		public static extern bool LE_SetDOBit(short val, int idx, int group = 1, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetDOBit")]
		public static extern bool LE_GetDOBit(ref short val, int idx, int group = 1, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetDIBit")]
		public static extern bool LE_GetDIBit(ref short val, int idx, int group = 1, int handle = 0);
		/// <summary>
		/// The bool result reports whether the call succeeded. The register value arrives
		/// separately through axisError.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetAxisError")]
		public static extern bool LE_GetAxisError(int axis ,ref int axisError, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetLinearCompStatus")]
		public static extern bool LE_GetLinearCompStatus(ref int psSts, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_SaveLCParamFlash")]
		public static extern bool LE_SaveLCParamFlash(int handle = 0);

		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ResetProCount")]
		public static extern bool LE_ResetProCount(int axis, int handle = 0);
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_GetProCount")]
		public static extern bool LE_GetProCount(int axis, ref int count, int handle = 0);

		/// <summary>
		/// Takes only a handle, so it acts on a whole card.
		/// </summary>
		[DllImport("ConfocalDLL_x64.dll", EntryPoint = "LE_ResetCard")]
		public static extern bool LE_ResetCard(int handle = 0);
	}
	public class LEReturnValue
	{
		/// <summary>
		/// Looks up the enum member by name and returns the first DescriptionAttribute it finds,
		/// falling back to en.ToString(). For example, an undefined value such as (SomeEnum)99
		/// prints as "99". GetMember then finds no member with that name, so the method returns
		/// "99".
		/// </summary>
		public static string GetEnumDesc(Enum en)
		{
			Type enumType = en.GetType();
			// A combined flags value prints as "A, B", which matches no single member name, so
			// that case also ends in the fallback.
			System.Reflection.MemberInfo[] members = enumType.GetMember(en.ToString());
			if (null != members)
			{
				if (members.Length > 0)
				{
					// Passing inherit false limits the search to attributes declared directly on
					// the member.
					object[] attrs = members[0].GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
					if (null != attrs && attrs.Length > 0)
					{
						return ((System.ComponentModel.DescriptionAttribute)attrs[0]).Description;
					}
				}
			}
			// This line is reached when the member has no DescriptionAttribute, and also when no
			// member matches.
			return en.ToString();
		}
	}
}
