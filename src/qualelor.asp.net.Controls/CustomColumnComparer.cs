/*
 * Orders CustomColumnSetting items by descending Priority: a higher priority returns -1 and sorts
 * first, and equal priorities compare as 0.
 */
using System.Collections.Generic;
using System.Collections;

namespace qualelor.asp.net.Controls
{
    /// <summary>
    /// 自定义列的创建比较类
    /// </summary>
    public class CustomColumnComparer : IComparer<CustomColumnSetting>
    {
        #region IComparer<CustomColumnSetting> 成员

        /// <summary>
        /// Implemented explicitly, so it can be called only through an
        /// IComparer&lt;CustomColumnSetting&gt; reference, such as when passed to List.Sort.
        /// </summary>
        int IComparer<CustomColumnSetting>.Compare(CustomColumnSetting c1, CustomColumnSetting c2)
        {
            if (c1.Priority > c2.Priority)
            {
                return -1;
            }

            if (c2.Priority == c1.Priority)
            {
                return 0;
            }

            return 1;

        }

        #endregion IComparer<CustomColumnSetting> 成员
    }
}
