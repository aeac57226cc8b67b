
/*
 * Declares an internal Title class with one private ushort field, formType, set to zero.
 */
namespace LCF_Csharp_DEMO
{
		class Title
	{
			ushort formType = 0;      //消息格式类型
	}
}
