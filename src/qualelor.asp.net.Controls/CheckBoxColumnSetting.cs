/*
 * Adds a check-box column to the owning grid by passing the grid's column collection to
 * CheckBoxColumnHelper whenever the grid raises its column-creation event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 多选框列设置
    /// </summary>
    public class CheckBoxColumnSetting : CustomColumnSetting
    {
        protected override void RegisterGridViewEvent()
        {
            if(Owner!=null)
            {
                Owner.CreateColumnEvent += new CreateColumnHandler(Owner_CreateColumnEvent);
            }
        }

        private void Owner_CreateColumnEvent(ICollection col)
        {
            // The collection is cast with as, so a collection that is not an ArrayList reaches the
            // helper as null.
            ArrayList list = col as ArrayList;
            CheckBoxColumnHelper.SettingCheckBoxColumn(this.Owner, list);
        }
    }
}
