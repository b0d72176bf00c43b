// GridViewEx 调整列宽：拖动表头单元格的右边缘改变该列的宽度
var resizeCell = null;
var resizeStartX = 0;
var resizeStartWidth = 0;

function move(cell) {
    var e = window.event;
    if (resizeCell) {
        var width = resizeStartWidth + e.clientX - resizeStartX;
        if (width > 0) {
            resizeCell.style.width = width + "px";
        }
        return;
    }
    var rect = cell.getBoundingClientRect();
    cell.style.cursor = rect.right - e.clientX <= 4 ? "col-resize" : "";
}

function down(cell) {
    var e = window.event;
    if (cell.style.cursor == "col-resize") {
        resizeCell = cell;
        resizeStartX = e.clientX;
        resizeStartWidth = parseFloat(getComputedStyle(cell).width);
        document.onmousemove = move;
        document.onmouseup = up;
        e.preventDefault();
    }
}

function up(cell) {
    resizeCell = null;
    document.onmousemove = null;
    document.onmouseup = null;
}
