#pragma warning disable 1591

namespace Slider {
    public partial class Slider : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Canvas Page;
        
        internal System.Windows.Controls.Canvas sliderCanvasBig;
        
        internal System.Windows.Shapes.Rectangle baseRectangleBig;
        
        internal System.Windows.Shapes.Rectangle baseRectangleBigBgr;
        
        internal System.Windows.Shapes.Rectangle baseRectangleBigHrEdge;
        
        internal System.Windows.Shapes.Rectangle baseRectangleBigVrEdge;
        
        internal System.Windows.Controls.Canvas sliderComponentBig_1;
        
        internal System.Windows.Controls.TextBlock sliderNameBig_1;
        
        internal System.Windows.Controls.TextBlock sliderUnitValueBig_1;
        
        internal System.Windows.Controls.TextBlock sliderUnitLabelBig_1;
        
        internal System.Windows.Controls.Canvas marker1Big_1;
        
        internal System.Windows.Controls.TextBlock marker1TextBig_1;
        
        internal System.Windows.Shapes.Rectangle marker1LineBig_1;
        
        internal System.Windows.Controls.Canvas marker2Big_1;
        
        internal System.Windows.Controls.TextBlock marker2TextBig_1;
        
        internal System.Windows.Shapes.Rectangle marker2LineBig_1;
        
        internal System.Windows.Shapes.Rectangle rectBigA;
        
        internal System.Windows.Controls.Slider sldBigA;
        
        internal System.Windows.Controls.Canvas staticMarker1CanvasBig_1;
        
        internal System.Windows.Shapes.Rectangle staticMarker1LineBig_1;
        
        internal System.Windows.Controls.TextBlock staticMarker1TextBig_1;
        
        internal System.Windows.Controls.Canvas staticMarker1CanvasBig_2;
        
        internal System.Windows.Shapes.Rectangle staticMarker1LineBig_2;
        
        internal System.Windows.Controls.TextBlock staticMarker1TextBig_2;
        
        internal System.Windows.Controls.Canvas sliderComponentBig_2;
        
        internal System.Windows.Controls.TextBlock sliderNameBig_2;
        
        internal System.Windows.Controls.TextBlock sliderUnitValueBig_2;
        
        internal System.Windows.Controls.TextBlock sliderUnitLabelBig_2;
        
        internal System.Windows.Controls.Canvas marker1Big_2;
        
        internal System.Windows.Controls.TextBlock marker1TextBig_2;
        
        internal System.Windows.Shapes.Rectangle marker1LineBig_2;
        
        internal System.Windows.Controls.Canvas marker2Big_2;
        
        internal System.Windows.Controls.TextBlock marker2TextBig_2;
        
        internal System.Windows.Shapes.Rectangle marker2LineBig_2;
        
        internal System.Windows.Shapes.Rectangle rectBigB;
        
        internal System.Windows.Controls.Slider sldBigB;
        
        internal System.Windows.Controls.Canvas staticMarker2CanvasBig_1;
        
        internal System.Windows.Shapes.Rectangle staticMarker2LineBig_1;
        
        internal System.Windows.Controls.TextBlock staticMarker2TextBig_1;
        
        internal System.Windows.Controls.Canvas staticMarker2CanvasBig_2;
        
        internal System.Windows.Shapes.Rectangle staticMarker2LineBig_2;
        
        internal System.Windows.Controls.TextBlock staticMarker2TextBig_2;
        
        internal System.Windows.Controls.Canvas sliderComponentBig_3;
        
        internal System.Windows.Controls.TextBlock sliderNameBig_3;
        
        internal System.Windows.Controls.TextBlock sliderUnitValueBig_3;
        
        internal System.Windows.Controls.TextBlock sliderUnitLabelBig_3;
        
        internal System.Windows.Controls.Canvas marker1Big_3;
        
        internal System.Windows.Controls.TextBlock marker1TextBig_3;
        
        internal System.Windows.Shapes.Rectangle marker1LineBig_3;
        
        internal System.Windows.Controls.Canvas marker2Big_3;
        
        internal System.Windows.Controls.TextBlock marker2TextBig_3;
        
        internal System.Windows.Shapes.Rectangle marker2LineBig_3;
        
        internal System.Windows.Shapes.Rectangle rectBigC;
        
        internal System.Windows.Controls.Slider sldBigC;
        
        internal System.Windows.Controls.Canvas staticMarker3CanvasBig_1;
        
        internal System.Windows.Shapes.Rectangle staticMarker3LineBig_1;
        
        internal System.Windows.Controls.TextBlock staticMarker3TextBig_1;
        
        internal System.Windows.Controls.Canvas staticMarker3CanvasBig_2;
        
        internal System.Windows.Shapes.Rectangle staticMarker3LineBig_2;
        
        internal System.Windows.Controls.TextBlock staticMarker3TextBig_2;
        
        internal System.Windows.Controls.Canvas sliderComponentBig_4;
        
        internal System.Windows.Controls.TextBlock sliderNameBig_4;
        
        internal System.Windows.Controls.TextBlock sliderUnitValueBig_4;
        
        internal System.Windows.Controls.TextBlock sliderUnitLabelBig_4;
        
        internal System.Windows.Controls.Canvas marker1Big_4;
        
        internal System.Windows.Controls.TextBlock marker1TextBig_4;
        
        internal System.Windows.Shapes.Rectangle marker1LineBig_4;
        
        internal System.Windows.Controls.Canvas marker2Big_4;
        
        internal System.Windows.Controls.TextBlock marker2TextBig_4;
        
        internal System.Windows.Shapes.Rectangle marker2LineBig_4;
        
        internal System.Windows.Shapes.Rectangle rectBigD;
        
        internal System.Windows.Controls.Slider sldBigD;
        
        internal System.Windows.Controls.Canvas staticMarker4CanvasBig_1;
        
        internal System.Windows.Shapes.Rectangle staticMarker4LineBig_1;
        
        internal System.Windows.Controls.TextBlock staticMarker4TextBig_1;
        
        internal System.Windows.Controls.Canvas staticMarker4CanvasBig_2;
        
        internal System.Windows.Shapes.Rectangle staticMarker4LineBig_2;
        
        internal System.Windows.Controls.TextBlock staticMarker4TextBig_2;
        
        internal System.Windows.Controls.Canvas resultTextBig;
        
        internal System.Windows.Controls.TextBlock resultValue_Big;
        
        internal System.Windows.Controls.TextBlock gaugeText_big;
        
        internal System.Windows.Controls.Canvas resultPieBig;
        
        internal System.Windows.Media.RotateTransform big_PieAngle1;
        
        internal System.Windows.Shapes.Path big_Circle_Fill2;
        
        internal System.Windows.Media.RotateTransform big_PieAngle2;
        
        internal System.Windows.Controls.TextBlock resultTextPie_big;
        
        internal System.Windows.Controls.TextBlock gaugeTextPie_big;
        
        internal System.Windows.Controls.Canvas resultBarBig;
        
        internal System.Windows.Shapes.Rectangle resultGraphBigBgr;
        
        internal System.Windows.Shapes.Rectangle resultGraphBig;
        
        internal System.Windows.Controls.TextBlock resultTextBar_big;
        
        internal System.Windows.Controls.TextBlock gaugeTextBar_big;
        
        internal System.Windows.Controls.Canvas sliderCanvasSmall;
        
        internal System.Windows.Shapes.Rectangle baseRectangleSmall;
        
        internal System.Windows.Shapes.Rectangle baseRectangleSmallBgr;
        
        internal System.Windows.Shapes.Rectangle baseRectangleSmallHrEdge;
        
        internal System.Windows.Shapes.Rectangle baseRectangleSmallVrEdge;
        
        internal System.Windows.Controls.Canvas sliderComponentSmall_1;
        
        internal System.Windows.Controls.TextBlock sliderNameSmall_1;
        
        internal System.Windows.Controls.TextBlock sliderUnitValueSmall_1;
        
        internal System.Windows.Controls.TextBlock sliderUnitLabelSmall_1;
        
        internal System.Windows.Controls.Canvas marker1Small_1;
        
        internal System.Windows.Controls.TextBlock marker1TextSmall_1;
        
        internal System.Windows.Shapes.Rectangle marker1LineSmall_1;
        
        internal System.Windows.Controls.Canvas marker2Small_1;
        
        internal System.Windows.Controls.TextBlock marker2TextSmall_1;
        
        internal System.Windows.Shapes.Rectangle marker2LineSmall_1;
        
        internal System.Windows.Shapes.Rectangle rectSmallA;
        
        internal System.Windows.Controls.Slider sldSmallA;
        
        internal System.Windows.Controls.Canvas staticMarker1CanvasSmall_1;
        
        internal System.Windows.Shapes.Rectangle staticMarker1LineSmall_1;
        
        internal System.Windows.Controls.TextBlock staticMarker1TextSmall_1;
        
        internal System.Windows.Controls.Canvas staticMarker1CanvasSmall_2;
        
        internal System.Windows.Shapes.Rectangle staticMarker1LineSmall_2;
        
        internal System.Windows.Controls.TextBlock staticMarker1TextSmall_2;
        
        internal System.Windows.Controls.Canvas sliderComponentSmall_2;
        
        internal System.Windows.Controls.TextBlock sliderNameSmall_2;
        
        internal System.Windows.Controls.TextBlock sliderUnitValueSmall_2;
        
        internal System.Windows.Controls.TextBlock sliderUnitLabelSmall_2;
        
        internal System.Windows.Controls.Canvas marker1Small_2;
        
        internal System.Windows.Controls.TextBlock marker1TextSmall_2;
        
        internal System.Windows.Shapes.Rectangle marker1LineSmall_2;
        
        internal System.Windows.Controls.Canvas marker2Small_2;
        
        internal System.Windows.Controls.TextBlock marker2TextSmall_2;
        
        internal System.Windows.Shapes.Rectangle marker2LineSmall_2;
        
        internal System.Windows.Shapes.Rectangle rectSmallB;
        
        internal System.Windows.Controls.Slider sldSmallB;
        
        internal System.Windows.Controls.Canvas staticMarker2CanvasSmall_1;
        
        internal System.Windows.Shapes.Rectangle staticMarker2LineSmall_1;
        
        internal System.Windows.Controls.TextBlock staticMarker2TextSmall_1;
        
        internal System.Windows.Controls.Canvas staticMarker2CanvasSmall_2;
        
        internal System.Windows.Shapes.Rectangle staticMarker2LineSmall_2;
        
        internal System.Windows.Controls.TextBlock staticMarker2TextSmall_2;
        
        internal System.Windows.Controls.Canvas resultTextSmall;
        
        internal System.Windows.Controls.TextBlock resultValue_small;
        
        internal System.Windows.Controls.TextBlock gaugeText_small;
        
        internal System.Windows.Controls.Canvas resultPieSmall;
        
        internal System.Windows.Media.RotateTransform small_PieAngle1;
        
        internal System.Windows.Shapes.Path small_Circle_Fill2;
        
        internal System.Windows.Media.RotateTransform small_PieAngle2;
        
        internal System.Windows.Controls.TextBlock resultTextPie_small;
        
        internal System.Windows.Controls.TextBlock gaugeTextPie_small;
        
        internal System.Windows.Controls.Canvas resultBarSmall;
        
        internal System.Windows.Shapes.Rectangle resultGraphSmallBgr;
        
        internal System.Windows.Shapes.Rectangle resultGraphSmall;
        
        internal System.Windows.Controls.TextBlock resultTextBar_small;
        
        internal System.Windows.Controls.TextBlock gaugeTextBar_small;
        
        internal System.Windows.Shapes.Rectangle gameShadow;
        
        internal System.Windows.Controls.Canvas StartScreen;
        
        internal System.Windows.Controls.TextBlock tblkOverView;
        
        internal System.Windows.Controls.StackPanel stpContainer;
        
        internal System.Windows.Controls.Button StartButton;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/Slider;component/Slider.xaml", System.UriKind.Relative));
            this.Page = ((System.Windows.Controls.Canvas)(this.FindName("Page")));
            this.sliderCanvasBig = ((System.Windows.Controls.Canvas)(this.FindName("sliderCanvasBig")));
            this.baseRectangleBig = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleBig")));
            this.baseRectangleBigBgr = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleBigBgr")));
            this.baseRectangleBigHrEdge = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleBigHrEdge")));
            this.baseRectangleBigVrEdge = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleBigVrEdge")));
            this.sliderComponentBig_1 = ((System.Windows.Controls.Canvas)(this.FindName("sliderComponentBig_1")));
            this.sliderNameBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderNameBig_1")));
            this.sliderUnitValueBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitValueBig_1")));
            this.sliderUnitLabelBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitLabelBig_1")));
            this.marker1Big_1 = ((System.Windows.Controls.Canvas)(this.FindName("marker1Big_1")));
            this.marker1TextBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("marker1TextBig_1")));
            this.marker1LineBig_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker1LineBig_1")));
            this.marker2Big_1 = ((System.Windows.Controls.Canvas)(this.FindName("marker2Big_1")));
            this.marker2TextBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("marker2TextBig_1")));
            this.marker2LineBig_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker2LineBig_1")));
            this.rectBigA = ((System.Windows.Shapes.Rectangle)(this.FindName("rectBigA")));
            this.sldBigA = ((System.Windows.Controls.Slider)(this.FindName("sldBigA")));
            this.staticMarker1CanvasBig_1 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker1CanvasBig_1")));
            this.staticMarker1LineBig_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker1LineBig_1")));
            this.staticMarker1TextBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker1TextBig_1")));
            this.staticMarker1CanvasBig_2 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker1CanvasBig_2")));
            this.staticMarker1LineBig_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker1LineBig_2")));
            this.staticMarker1TextBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker1TextBig_2")));
            this.sliderComponentBig_2 = ((System.Windows.Controls.Canvas)(this.FindName("sliderComponentBig_2")));
            this.sliderNameBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderNameBig_2")));
            this.sliderUnitValueBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitValueBig_2")));
            this.sliderUnitLabelBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitLabelBig_2")));
            this.marker1Big_2 = ((System.Windows.Controls.Canvas)(this.FindName("marker1Big_2")));
            this.marker1TextBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("marker1TextBig_2")));
            this.marker1LineBig_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker1LineBig_2")));
            this.marker2Big_2 = ((System.Windows.Controls.Canvas)(this.FindName("marker2Big_2")));
            this.marker2TextBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("marker2TextBig_2")));
            this.marker2LineBig_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker2LineBig_2")));
            this.rectBigB = ((System.Windows.Shapes.Rectangle)(this.FindName("rectBigB")));
            this.sldBigB = ((System.Windows.Controls.Slider)(this.FindName("sldBigB")));
            this.staticMarker2CanvasBig_1 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker2CanvasBig_1")));
            this.staticMarker2LineBig_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker2LineBig_1")));
            this.staticMarker2TextBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker2TextBig_1")));
            this.staticMarker2CanvasBig_2 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker2CanvasBig_2")));
            this.staticMarker2LineBig_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker2LineBig_2")));
            this.staticMarker2TextBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker2TextBig_2")));
            this.sliderComponentBig_3 = ((System.Windows.Controls.Canvas)(this.FindName("sliderComponentBig_3")));
            this.sliderNameBig_3 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderNameBig_3")));
            this.sliderUnitValueBig_3 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitValueBig_3")));
            this.sliderUnitLabelBig_3 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitLabelBig_3")));
            this.marker1Big_3 = ((System.Windows.Controls.Canvas)(this.FindName("marker1Big_3")));
            this.marker1TextBig_3 = ((System.Windows.Controls.TextBlock)(this.FindName("marker1TextBig_3")));
            this.marker1LineBig_3 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker1LineBig_3")));
            this.marker2Big_3 = ((System.Windows.Controls.Canvas)(this.FindName("marker2Big_3")));
            this.marker2TextBig_3 = ((System.Windows.Controls.TextBlock)(this.FindName("marker2TextBig_3")));
            this.marker2LineBig_3 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker2LineBig_3")));
            this.rectBigC = ((System.Windows.Shapes.Rectangle)(this.FindName("rectBigC")));
            this.sldBigC = ((System.Windows.Controls.Slider)(this.FindName("sldBigC")));
            this.staticMarker3CanvasBig_1 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker3CanvasBig_1")));
            this.staticMarker3LineBig_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker3LineBig_1")));
            this.staticMarker3TextBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker3TextBig_1")));
            this.staticMarker3CanvasBig_2 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker3CanvasBig_2")));
            this.staticMarker3LineBig_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker3LineBig_2")));
            this.staticMarker3TextBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker3TextBig_2")));
            this.sliderComponentBig_4 = ((System.Windows.Controls.Canvas)(this.FindName("sliderComponentBig_4")));
            this.sliderNameBig_4 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderNameBig_4")));
            this.sliderUnitValueBig_4 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitValueBig_4")));
            this.sliderUnitLabelBig_4 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitLabelBig_4")));
            this.marker1Big_4 = ((System.Windows.Controls.Canvas)(this.FindName("marker1Big_4")));
            this.marker1TextBig_4 = ((System.Windows.Controls.TextBlock)(this.FindName("marker1TextBig_4")));
            this.marker1LineBig_4 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker1LineBig_4")));
            this.marker2Big_4 = ((System.Windows.Controls.Canvas)(this.FindName("marker2Big_4")));
            this.marker2TextBig_4 = ((System.Windows.Controls.TextBlock)(this.FindName("marker2TextBig_4")));
            this.marker2LineBig_4 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker2LineBig_4")));
            this.rectBigD = ((System.Windows.Shapes.Rectangle)(this.FindName("rectBigD")));
            this.sldBigD = ((System.Windows.Controls.Slider)(this.FindName("sldBigD")));
            this.staticMarker4CanvasBig_1 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker4CanvasBig_1")));
            this.staticMarker4LineBig_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker4LineBig_1")));
            this.staticMarker4TextBig_1 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker4TextBig_1")));
            this.staticMarker4CanvasBig_2 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker4CanvasBig_2")));
            this.staticMarker4LineBig_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker4LineBig_2")));
            this.staticMarker4TextBig_2 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker4TextBig_2")));
            this.resultTextBig = ((System.Windows.Controls.Canvas)(this.FindName("resultTextBig")));
            this.resultValue_Big = ((System.Windows.Controls.TextBlock)(this.FindName("resultValue_Big")));
            this.gaugeText_big = ((System.Windows.Controls.TextBlock)(this.FindName("gaugeText_big")));
            this.resultPieBig = ((System.Windows.Controls.Canvas)(this.FindName("resultPieBig")));
            this.big_PieAngle1 = ((System.Windows.Media.RotateTransform)(this.FindName("big_PieAngle1")));
            this.big_Circle_Fill2 = ((System.Windows.Shapes.Path)(this.FindName("big_Circle_Fill2")));
            this.big_PieAngle2 = ((System.Windows.Media.RotateTransform)(this.FindName("big_PieAngle2")));
            this.resultTextPie_big = ((System.Windows.Controls.TextBlock)(this.FindName("resultTextPie_big")));
            this.gaugeTextPie_big = ((System.Windows.Controls.TextBlock)(this.FindName("gaugeTextPie_big")));
            this.resultBarBig = ((System.Windows.Controls.Canvas)(this.FindName("resultBarBig")));
            this.resultGraphBigBgr = ((System.Windows.Shapes.Rectangle)(this.FindName("resultGraphBigBgr")));
            this.resultGraphBig = ((System.Windows.Shapes.Rectangle)(this.FindName("resultGraphBig")));
            this.resultTextBar_big = ((System.Windows.Controls.TextBlock)(this.FindName("resultTextBar_big")));
            this.gaugeTextBar_big = ((System.Windows.Controls.TextBlock)(this.FindName("gaugeTextBar_big")));
            this.sliderCanvasSmall = ((System.Windows.Controls.Canvas)(this.FindName("sliderCanvasSmall")));
            this.baseRectangleSmall = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleSmall")));
            this.baseRectangleSmallBgr = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleSmallBgr")));
            this.baseRectangleSmallHrEdge = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleSmallHrEdge")));
            this.baseRectangleSmallVrEdge = ((System.Windows.Shapes.Rectangle)(this.FindName("baseRectangleSmallVrEdge")));
            this.sliderComponentSmall_1 = ((System.Windows.Controls.Canvas)(this.FindName("sliderComponentSmall_1")));
            this.sliderNameSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderNameSmall_1")));
            this.sliderUnitValueSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitValueSmall_1")));
            this.sliderUnitLabelSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitLabelSmall_1")));
            this.marker1Small_1 = ((System.Windows.Controls.Canvas)(this.FindName("marker1Small_1")));
            this.marker1TextSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("marker1TextSmall_1")));
            this.marker1LineSmall_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker1LineSmall_1")));
            this.marker2Small_1 = ((System.Windows.Controls.Canvas)(this.FindName("marker2Small_1")));
            this.marker2TextSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("marker2TextSmall_1")));
            this.marker2LineSmall_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker2LineSmall_1")));
            this.rectSmallA = ((System.Windows.Shapes.Rectangle)(this.FindName("rectSmallA")));
            this.sldSmallA = ((System.Windows.Controls.Slider)(this.FindName("sldSmallA")));
            this.staticMarker1CanvasSmall_1 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker1CanvasSmall_1")));
            this.staticMarker1LineSmall_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker1LineSmall_1")));
            this.staticMarker1TextSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker1TextSmall_1")));
            this.staticMarker1CanvasSmall_2 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker1CanvasSmall_2")));
            this.staticMarker1LineSmall_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker1LineSmall_2")));
            this.staticMarker1TextSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker1TextSmall_2")));
            this.sliderComponentSmall_2 = ((System.Windows.Controls.Canvas)(this.FindName("sliderComponentSmall_2")));
            this.sliderNameSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderNameSmall_2")));
            this.sliderUnitValueSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitValueSmall_2")));
            this.sliderUnitLabelSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("sliderUnitLabelSmall_2")));
            this.marker1Small_2 = ((System.Windows.Controls.Canvas)(this.FindName("marker1Small_2")));
            this.marker1TextSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("marker1TextSmall_2")));
            this.marker1LineSmall_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker1LineSmall_2")));
            this.marker2Small_2 = ((System.Windows.Controls.Canvas)(this.FindName("marker2Small_2")));
            this.marker2TextSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("marker2TextSmall_2")));
            this.marker2LineSmall_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("marker2LineSmall_2")));
            this.rectSmallB = ((System.Windows.Shapes.Rectangle)(this.FindName("rectSmallB")));
            this.sldSmallB = ((System.Windows.Controls.Slider)(this.FindName("sldSmallB")));
            this.staticMarker2CanvasSmall_1 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker2CanvasSmall_1")));
            this.staticMarker2LineSmall_1 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker2LineSmall_1")));
            this.staticMarker2TextSmall_1 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker2TextSmall_1")));
            this.staticMarker2CanvasSmall_2 = ((System.Windows.Controls.Canvas)(this.FindName("staticMarker2CanvasSmall_2")));
            this.staticMarker2LineSmall_2 = ((System.Windows.Shapes.Rectangle)(this.FindName("staticMarker2LineSmall_2")));
            this.staticMarker2TextSmall_2 = ((System.Windows.Controls.TextBlock)(this.FindName("staticMarker2TextSmall_2")));
            this.resultTextSmall = ((System.Windows.Controls.Canvas)(this.FindName("resultTextSmall")));
            this.resultValue_small = ((System.Windows.Controls.TextBlock)(this.FindName("resultValue_small")));
            this.gaugeText_small = ((System.Windows.Controls.TextBlock)(this.FindName("gaugeText_small")));
            this.resultPieSmall = ((System.Windows.Controls.Canvas)(this.FindName("resultPieSmall")));
            this.small_PieAngle1 = ((System.Windows.Media.RotateTransform)(this.FindName("small_PieAngle1")));
            this.small_Circle_Fill2 = ((System.Windows.Shapes.Path)(this.FindName("small_Circle_Fill2")));
            this.small_PieAngle2 = ((System.Windows.Media.RotateTransform)(this.FindName("small_PieAngle2")));
            this.resultTextPie_small = ((System.Windows.Controls.TextBlock)(this.FindName("resultTextPie_small")));
            this.gaugeTextPie_small = ((System.Windows.Controls.TextBlock)(this.FindName("gaugeTextPie_small")));
            this.resultBarSmall = ((System.Windows.Controls.Canvas)(this.FindName("resultBarSmall")));
            this.resultGraphSmallBgr = ((System.Windows.Shapes.Rectangle)(this.FindName("resultGraphSmallBgr")));
            this.resultGraphSmall = ((System.Windows.Shapes.Rectangle)(this.FindName("resultGraphSmall")));
            this.resultTextBar_small = ((System.Windows.Controls.TextBlock)(this.FindName("resultTextBar_small")));
            this.gaugeTextBar_small = ((System.Windows.Controls.TextBlock)(this.FindName("gaugeTextBar_small")));
            this.gameShadow = ((System.Windows.Shapes.Rectangle)(this.FindName("gameShadow")));
            this.StartScreen = ((System.Windows.Controls.Canvas)(this.FindName("StartScreen")));
            this.tblkOverView = ((System.Windows.Controls.TextBlock)(this.FindName("tblkOverView")));
            this.stpContainer = ((System.Windows.Controls.StackPanel)(this.FindName("stpContainer")));
            this.StartButton = ((System.Windows.Controls.Button)(this.FindName("StartButton")));
        }
    }
}

#pragma warning restore 1591
