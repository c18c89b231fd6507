// Stand-in for the page's CyraNia core script (a classic script the host page includes), which is not in
// the tree. It holds the loaders the components call by global name:
//   Import(path)                    ImgEdit: imports a script module and returns it;
//   ImportModule(json)              ImgEdit: loads the viewer library {"name":..,"lib":..}; the viewer is a
//                                   program of its own, so this returns an empty library object;
//   ICCyraNiaCore.addVirtualScriptTag(path)  ImgScan: imports its script module and returns it.
// Paths are resolved against the page, as the components write them ("./_content/...").
(function () {
    function load(path) {
        return import(new URL(path, document.baseURI).href);
    }
    window.Import = load;
    window.ImportModule = function (json) {
        var library = JSON.parse(json);
        return { name: library.name, lib: library.lib };
    };
    window.ICCyraNiaCore = { addVirtualScriptTag: load };
})();
