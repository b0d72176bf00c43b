/*
 * Setting for a single-choice radio column. It hooks the grid's column-creation event only if the
 * column is visible and an owner is set. The added column is a centered TemplateField headed 单选列
 * that uses RadioColumItemTemplate. It is placed left, right, or at Position. After a postback,
 * GetRadioItemValue reads the chosen row's value from the posted form.
 */
using System.Collections.Generic;

using System.Collections;
using System.Web.UI.WebControls;
using System.Web;

namespace qualelor.asp.net.Controls
{
    public class RadioButtonColumnSetting : CustomColumnSetting
    {
        protected override void RegisterGridViewEvent()
        {
            // Visible is checked once here and again when the column is built.
            if (Owner != null && this.Visible)
            {
                Owner.CreateColumnEvent += new CreateColumnHandler(Owner_CreateColumnEvent);
            }
        }

        private void Owner_CreateColumnEvent(ICollection col)
        {
            // The collection must be an ArrayList; otherwise list is null and AddColumn fails on
            // Insert or Add.
            ArrayList list = col as ArrayList;
            AddColumn(list);
        }
        private void AddColumn(ArrayList col)
        {
            //如果选择列没被选中，则不显示该列
            if (this.Visible)
            {
                TemplateField field = new TemplateField();
                field.HeaderStyle.Width = Width;
                field.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                field.HeaderStyle.HorizontalAlign = HorizontalAlign.Center;
                RadioColumItemTemplate temp = new RadioColumItemTemplate();
                field.ItemTemplate = temp;
                field.ItemStyle.Width = Width;
                field.HeaderText = "单选列";

                if (this.Align == CustomColumnAlign.Left)
                {
                    col.Insert(0,field);
                }
                else if (this.Align == CustomColumnAlign.Right)
                {
                    col.Add(field);
                }
                else if (this.Align == CustomColumnAlign.Custom)
                {
                    // Position must lie between 0 and the list's Count.
                    col.Insert(this.Position, field);
                }
            }
        }
        /// <summary>
        /// 选中的记录ID
        /// </summary>
        /// <returns></returns>
        public string GetRadioItemValue()
        {
            // Needs an active request, because it reads HttpContext.Current.
            HttpRequest request = System.Web.HttpContext.Current.Request;
            // Returns the DataItemIndex written into the checked radio, such as "2" for the third
            // data item. It returns null when no radio was checked, since an unchecked radio group
            // is not posted.
            return request.Form[RadioColumItemTemplate.RadioButtonItemId];
        }

    }
}
