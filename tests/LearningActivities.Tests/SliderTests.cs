/*
 * Runs the slider activity from several game files and checks names, markers, values and results
 * as the sliders move by keys or drags. Each test starts the Slider page with one file of the
 * "slider" course. game.xml uses the small layout, with sliders A and B and an area bar.
 * game_big.xml uses the big layout, with a pie. Other files cover a text result, an equation the
 * code rejects and a minus sign. Doubles that come from division are compared to six decimal
 * places.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class SliderTests
    {
        private static Host Start(string game)
        {
            return Courses.Start("Slider.Slider", "slider", new Dictionary<string, string> { { "game", game } });
        }

        private static string Text(Host host, string name) { return host.Find<TextBlock>(name).Text; }

        private static System.Windows.Controls.Slider SliderOf(Host host, string name) { return host.Find<System.Windows.Controls.Slider>(name); }

        [Fact]
        public void TheInstructionsOverlayShowsUntilStartThenTheSlidersWork()
        {
            var host = Start("game.xml");
            string screen = host.Show();
            Assert.Contains("Instructions", screen);
            Assert.Contains("Move slider A (length) and slider B (width) and watch the area bar.", screen);
            Assert.Contains("Tab to a slider, then use the arrow keys.", screen);
            Assert.Equal("Start", host.Find<Button>("StartButton").Content);
            // Until Start, the sliders stay disabled under the overlay.
            Assert.False(SliderOf(host, "sldSmallA").IsEnabled);

            host.Click("Start");
            Assert.Equal(Visibility.Collapsed, host.Find("StartScreen").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("gameShadow").Visibility);
            Assert.True(SliderOf(host, "sldSmallA").IsEnabled);
            Assert.True(SliderOf(host, "sldSmallB").IsEnabled);
        }

        [Fact]
        public void EachSliderShowsItsNameRangeUnitStartValueAndMarkers()
        {
            var host = Start("game.xml");
            Assert.Equal("Length", Text(host, "sliderNameSmall_1"));
            Assert.Equal("0.5", Text(host, "staticMarker1TextSmall_1"));
            Assert.Equal("10", Text(host, "staticMarker1TextSmall_2"));
            Assert.Equal("m", Text(host, "sliderUnitLabelSmall_1"));
            Assert.Equal("1.5", Text(host, "sliderUnitValueSmall_1"));
            Assert.Equal(1.5, SliderOf(host, "sldSmallA").Value);
            Assert.Equal("2.5 m (small)", Text(host, "marker1TextSmall_1"));
            Assert.Equal("7.5 m (large)", Text(host, "marker2TextSmall_1"));
            // markers stand along the track from its minimum (20) to its maximum (340)
            Assert.Equal(20 + 320 / 9.5 * 2, Canvas.GetLeft(host.Find("marker1LineSmall_1")), 6);
            // The 7.5 marker's text stands 7 above the minimum, at about 255.79.
            Assert.Equal(20 + 320 / 9.5 * 7, Canvas.GetLeft(host.Find("marker2TextSmall_1")), 6);
            Assert.Equal(Visibility.Visible, host.Find("marker1Small_1").Visibility);
            // an empty start is the minimum; an empty marker is not shown
            Assert.Equal("Width", Text(host, "sliderNameSmall_2"));
            // Shown as "1" with no decimal, unlike slider A's "1.5".
            Assert.Equal("1", Text(host, "sliderUnitValueSmall_2"));
            Assert.Equal(Visibility.Collapsed, host.Find("marker2Small_2").Visibility);
            // the big layout is taken off the page
            Assert.Null(((FrameworkElement)((FrameworkElement)host.Root).FindName("sliderCanvasBig")).Parent);
        }

        [Fact]
        public void ArrowKeysOnAFocusedSliderChangeItsValueAndTheResult()
        {
            var host = Start("game.xml");
            host.Click("Start");
            host.Key("Tab");
            // The first Tab focuses slider A and shows its focus rectangle.
            Assert.Equal(Visibility.Visible, host.Find("rectSmallA").Visibility);
            host.Key("Right");
            Assert.Equal("1.6", Text(host, "sliderUnitValueSmall_1"));
            // The area is length times width: 1.6 × 1 = 1.6.
            Assert.Equal("1.6", Text(host, "resultTextBar_small"));
            // a whole-number slider moves by 0.1 a press; its shown, rounded value goes into the equation
            host.Key("Tab");
            Assert.Equal(Visibility.Collapsed, host.Find("rectSmallA").Visibility);
            host.Key("Right");
            // 1.0 + 0.1 = 1.1 is shown as "1", so the result stays 1.6 × 1.
            Assert.Equal("1", Text(host, "sliderUnitValueSmall_2"));
            Assert.Equal("1.6", Text(host, "resultTextBar_small"));
            for (int i = 0; i < 5; i++) host.Key("Right");
            Assert.Equal("2", Text(host, "sliderUnitValueSmall_2"));
            // Six presses in all take B to 1.6, shown as "2", and the result uses that shown
            // value: 1.6 × 2 = 3.2.
            Assert.Equal("3.2", Text(host, "resultTextBar_small"));
        }

        [Fact]
        public void DraggingASliderUpdatesItsValueAndTheBarBetweenTheGivenFloorAndCeiling()
        {
            var host = Start("game.xml");
            host.Click("Start");
            Assert.Equal("1.5", Text(host, "resultTextBar_small"));
            Assert.Equal("square metres", Text(host, "gaugeTextBar_small"));
            // The expected height treats the bar as 280 tall over a span of 100: 280 × (1 −
            // 1.5/100) = 275.8. The rectangle shrinks as the result grows.
            Assert.Equal(280 * (1 - 1.5 / 100), host.Find<Rectangle>("resultGraphSmall").Height, 6);

            // A drag far past the track's end puts slider B at its maximum, 10.
            host.Drag("sldSmallB", 600, 235);
            Assert.Equal("10", Text(host, "sliderUnitValueSmall_2"));
            Assert.Equal("15.0", Text(host, "resultTextBar_small"));
            // 1.5 × 10 = 15, so the height is 280 × (1 − 0.15) = 238.
            Assert.Equal(280 * 0.85, host.Find<Rectangle>("resultGraphSmall").Height, 6);

            host.Drag("sldSmallA", 600, 115);
            Assert.Equal("100.0", Text(host, "resultTextBar_small"));
            // Both sliders at 10 give 100, the top of the span, and the height falls to zero.
            Assert.Equal(0.0, host.Find<Rectangle>("resultGraphSmall").Height);
        }

        [Fact]
        public void ThePieShowsTheResultBetweenTheComputedFloorAndCeilingInItsTwoHalves()
        {
            var host = Start("game_big.xml");
            host.Click("Start");
            Assert.Equal("14.50", Text(host, "resultTextPie_big"));
            Assert.Equal("EUR", Text(host, "gaugeTextPie_big"));
            // floor (0+0)*1+0, ceiling (10+20)*5+3 with every maximum rounded to a whole number
            Assert.Equal(14.5 / 153 * 360, ((RotateTransform)((FrameworkElement)host.Root).FindName("big_PieAngle1")).Angle, 6);
            Assert.Equal(Visibility.Collapsed, host.Find("big_Circle_Fill2").Visibility);

            host.Drag("sldBigB", 600, 170);
            host.Drag("sldBigC", 600, 265);
            Assert.Equal("110.50", Text(host, "resultTextPie_big"));
            var root = (FrameworkElement)host.Root;
            // 110.5 is more than half of 153, so the first half is held at 180 degrees and the
            // second half is shown.
            Assert.Equal(180.0, ((RotateTransform)root.FindName("big_PieAngle1")).Angle);
            Assert.Equal(Visibility.Visible, host.Find("big_Circle_Fill2").Visibility);
            // 110.5/153 × 360 = 260, which leaves 80 degrees for the second half.
            Assert.Equal(110.5 / 153 * 360 - 180, ((RotateTransform)root.FindName("big_PieAngle2")).Angle, 6);
        }

        [Fact]
        public void TheTextResultWithoutDecimalPlacesShowsTheFullNumberAndNoInstructionsMeansNoOverlay()
        {
            var host = Start("game_text.xml");
            // game_text.xml has no instructions, so the overlay is hidden from the start; its
            // fourth big slider is hidden too.
            Assert.Equal(Visibility.Collapsed, host.Find("StartScreen").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("sliderComponentBig_4").Visibility);
            // No decimal places are set here, so the result is written in full.
            Assert.Equal("50", Text(host, "resultValue_Big"));
            Assert.Equal("km/h", Text(host, "gaugeText_big"));
            host.Key("Tab");
            host.Key("Tab");
            host.Key("Tab");
            // Three Tabs reach slider C.
            Assert.Equal(Visibility.Visible, host.Find("rectBigC").Visibility);
            for (int i = 0; i < 5; i++) host.Key("Right");
            Assert.Equal("1", Text(host, "sliderUnitValueBig_3"));
            // The result is not rounded, so only its leading digits are checked.
            Assert.StartsWith("41.666666666666", Text(host, "resultValue_Big"));
        }

        [Fact]
        public void AnEquationTheCodeDoesNotAcceptShowsZero()
        {
            var host = Start("game_invalid.xml");
            // The result shows zero with two decimal places.
            Assert.Equal("0.00", Text(host, "resultValue_small"));
            host.Drag("sldSmallA", 600, 115);
            Assert.Equal("10", Text(host, "sliderUnitValueSmall_1"));
            // Moving a slider still leaves the result at zero.
            Assert.Equal("0.00", Text(host, "resultValue_small"));
        }

        [Fact]
        public void ANegativeValueAfterAMinusCountsAndDecimalPlacesFollowTheCulture()
        {
            // game_minus.xml gives 6 only if the value after a minus sign is read as negative.
            Assert.Equal("6", Text(Start("game_minus.xml"), "resultValue_small"));
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            try
            {
                // Under German formatting the decimal separator is a comma, so the same zero reads
                // "0,00".
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                Assert.Equal("0,00", Text(Start("game_invalid.xml"), "resultValue_small"));
            }
            finally
            {
                // The finally block puts the thread's culture back, so later tests run under the
                // culture they started with.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
