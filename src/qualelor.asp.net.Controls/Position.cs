namespace qualelor.asp.net.Controls
{
    public enum Position
    {
        Top,
        Bottom
    }
}
