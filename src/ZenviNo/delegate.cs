namespace ZenviNo
{
    /// <summary>
    /// 保存图片回调
    /// </summary>
    /// <param name="index"></param>
    /// <param name="str"></param>
    public delegate void Imagesave(int index, string str);

    /// <summary>
    /// 定义委托超时
    /// </summary>
    public delegate void Timeout();
}
