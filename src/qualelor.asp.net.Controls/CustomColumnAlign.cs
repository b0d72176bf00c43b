/*
 * Placement choices for an added column: left edge, right edge, or a custom index.
 */
namespace qualelor.asp.net.Controls
{
    public enum CustomColumnAlign
    {
        //不能设置为Center，因为列只可能放在两个地方，左/右/自定义，设置为Center无法确定位置
        Left,
        Right,
        Custom
    }
}
