// Scripts WorkBench calls on its help pages.
function ToggleDivVis(id, visible) {
    var el = document.getElementById(id);
    if (el) el.style.display = visible ? "" : "none";
}
function ToggleDivSel(id, selected) {
    var el = document.getElementById(id);
    if (el) el.className = selected ? "selected" : "";
}
function UpdateWiring(id, img) {
    var el = document.getElementById(id);
    if (el) el.style.backgroundImage = img == "" ? "none" : "url('wiring/" + img + "')";
}
function UpdateImage(id, img) {
    var el = document.getElementById(id);
    if (el) el.src = img;
}
