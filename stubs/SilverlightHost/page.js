// Stand-in of a course page's script: what the page does when the activity asks for its course. It reads the
// course's XML files (readCourseFile is the host's stand-in for the browser fetching them) and sets them on the
// activity's scriptable object.
function loadSilverlight() {
    var sl = plugin.Content.SLScriptableObject;
    sl.CoursePath = courseUri;
    sl.GameXML = readCourseFile(initParam('game') || 'game.xml');
    sl.GstringsXML = readCourseFile('gstrings.xml');
}
// The media page: the player (the page's one plug-in, whose <object> id it passes) gets its media file as an absolute
// URI in the course, its template, row and autoplay from the InitParams (RowCount and PlayMedia only when given), and
// the course's game, captions and strings.
function loadSilverlightMediaPlayer(id) {
    var sl = plugin.Content.SLScriptableObject;
    sl.MediaPath = courseUri + initParam('media');
    sl.TemplateType = initParam('TemplateType');
    if (initParam('RowCount') != null) sl.RowCount = parseInt(initParam('RowCount'), 10);
    if (initParam('PlayMedia') != null) sl.PlayMedia = initParam('PlayMedia') == 'true';
    sl.GameXML = readCourseFile(initParam('game') || 'game.xml');
    sl.CCXml = readCourseFile('cc.xml');
    sl.GstringsXML = readCourseFile('gstrings.xml');
}
