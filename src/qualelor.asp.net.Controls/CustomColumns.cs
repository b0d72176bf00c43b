/*
 * Groups the optional number, check-box and radio-button column settings of a grid and hands each
 * one to the owning grid. Setting any of the three properties replaces its backing field and also
 * appends the new object to _settings. RegisterGridViewEvent later copies that list, sorts the
 * copy with CustomColumnComparer and sets Owner on each entry in sorted order. NumberColumnSetting
 * is the only column kind here that subscribes to the owner's CreateColumnEvent, and it passes the
 * column list to NumberColumnHelper.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;

namespace qualelor.asp.net.Controls
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomColumns : CustomSetting
    {
        /// <summary>
        /// The three default instances built here are never put in _settings, so a column whose
        /// property setter is never called gets no Owner from RegisterGridViewEvent.
        /// </summary>
        CheckBoxColumnSetting _cbColumnSetting = new CheckBoxColumnSetting();
        NumberColumnSetting _nColumnSetting = new NumberColumnSetting();
        RadioButtonColumnSetting _rbColumnSetting = new RadioButtonColumnSetting();
        /// <summary>
        /// 值得注意的是，该模块的处理和其他模块不太一样，因为它是添加而不是设置
        /// </summary>
        ICollection<CustomColumnSetting> _settings = new List<CustomColumnSetting>();
        /// <summary>
        /// 实现编号列、CheckBox列、RadioBox列的注册和优先级
        /// </summary>
        protected override void RegisterGridViewEvent()
        {
            // Sorting a copied array leaves _settings in assignment order, and only the Owner
            // assignments below follow the comparer's order. An empty list gives a zero-length
            // array, and nothing is assigned.
            CustomColumnSetting[] list = new CustomColumnSetting[_settings.Count];
            _settings.CopyTo(list, 0);
            Array.Sort<CustomColumnSetting>(list, new CustomColumnComparer());
            foreach (CustomColumnSetting setting in list)
            {
                setting.Owner = Owner;
            }
        }
        [Description("索引列的设置")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NumberColumnSetting NumberColumn
        {
            get { return _nColumnSetting; }
            set
            {
                _nColumnSetting = value;
                // Each set appends, so assigning this property twice leaves both objects in
                // _settings, and both receive an Owner.
                _settings.Add(_nColumnSetting);
            }
        }
        [Description("CheckBox列的设置")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CheckBoxColumnSetting MultiChooseColumn
        {
            get { return _cbColumnSetting; }
            set 
            {
                _cbColumnSetting = value;
                _settings.Add(_cbColumnSetting);
            }
        }
        [Description("单选列的设置")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RadioButtonColumnSetting RadioButtonColumn
        {
            get { return _rbColumnSetting; }
            set
            {
                _rbColumnSetting = value;
                _settings.Add(_rbColumnSetting);
            }
        }
    }
    /// <summary>
    /// 自定义列的基类，实现一些通用的功能
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class CustomColumnSetting : CustomSetting
    {
        /// <summary>
        /// A new column starts hidden, with width 0, left alignment, position 0 and priority 0.
        /// </summary>
        bool _visible;
        int _width;
        CustomColumnAlign _align = CustomColumnAlign.Left;
        int _pos = 0;
        int _priority=0;
        protected CustomColumnSetting() { }
        /// <summary>
        /// 不需要
        /// </summary>
        protected override void RegisterGridViewEvent()
        {
        }
        [Description("是否自带CheckBox多选列")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
        [Description("自选列的宽度")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }
        [Description("CheckBox多选列的位置选项")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public CustomColumnAlign Align
        {
            get { return _align; }
            set { _align = value; }
        }
        [Description("CheckBox多选列的自定义位置")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public int Position
        {
            get { return _pos; }
            set { _pos = value; }
        }
        [Description("CheckBox多选列的自定义位置")]
        [Category("fentetix扩展")]
        [NotifyParentProperty(true)]
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
    }
    /// <summary>
    /// 作为编号列的属性设置
    /// </summary>
    public class NumberColumnSetting : CustomColumnSetting
    {
        protected override void RegisterGridViewEvent()
        {
            // With no Owner the handler is never attached, and this setting contributes no number
            // column.
            if (Owner != null)
            {
                Owner.CreateColumnEvent += new CreateColumnHandler(Owner_CreateColumnEvent);
            }
        }

        void Owner_CreateColumnEvent(ICollection col)
        {
            // The as cast gives null when the collection raised by CreateColumnEvent is not an
            // ArrayList, and that null is passed straight to NumberColumnHelper.Add.
            ArrayList list = col as ArrayList;
            NumberColumnHelper.Add(Owner, list);
        }
    }
}
