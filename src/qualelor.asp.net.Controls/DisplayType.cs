/*
 * Two display choices: a drop-down list, or a text box with a button.
 */
namespace qualelor.asp.net.Controls
{
    public enum DisplayType
    {
        DropDownList,
        TextBoxAndButton
    }
}
