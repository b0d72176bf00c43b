// GridViewEx 多选列：表头的“全选”复选框选中或取消本表格中每一行的复选框
function CheckAll(box, gridId) {
    var grid = document.getElementById(gridId);
    if (!grid) {
        return;
    }
    var inputs = grid.getElementsByTagName("input");
    for (var i = 0; i < inputs.length; i++) {
        // 行复选框的ID以ItemCheckBox结尾，ASP.NET 4可能再加上行号后缀
        if (inputs[i].type == "checkbox" && /ItemCheckBox(_\d+)?$/.test(inputs[i].id)) {
            inputs[i].checked = box.checked;
        }
    }
}
