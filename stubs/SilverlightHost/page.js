// Stand-in of a course page's script: what the page does when the activity asks for its course. It reads the
// course's XML files (readCourseFile is the host's stand-in for the browser fetching them) and sets them on the
// activity's scriptable object.
function loadSilverlight() {
    var sl = plugin.Content.SLScriptableObject;
    sl.CoursePath = courseUri;
    sl.GameXML = readCourseFile(initParam('game') || 'game.xml');
    sl.GstringsXML = readCourseFile('gstrings.xml');
}
