/*
 * Checks that a live two-point calibration made in ScalingOffsetUC, without showing any form, ends
 * up in a 4-20 mA input's fields, scalar and offset. The capture buttons are clicked by invoking
 * Control's protected OnClick through reflection. The editor's results are then copied into the
 * channel field by field.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Define.ProductInfo;
using WorkBench.DataClasses;
using WorkBench.UserControls.Configurator;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("WinForms")]
    public class ConfigScreensTests
    {
        /// <summary>
        /// Searches the whole control tree and insists on exactly one match, so a renamed or
        /// duplicated control fails here rather than later.
        /// </summary>
        static T Find<T>(Control root, string name) where T : Control
        {
            Control[] found = root.Controls.Find(name, true);
            Assert.Single(found);
            return (T)found[0];
        }

        /// <summary>
        /// Live two-point calibration of a 4-20 mA input shown with one decimal: the raw values
        /// captured at 4 and 20 mA are given 0.0 and 100.0. The editor's result is taken into the
        /// channel as InputsUC takes it when Done is clicked.
        /// </summary>
        [Fact]
        public void ScalingEditorTwoPointValuesReachTheChannel()
        {
            Device device = new Device(DeviceType.ZEN_16);
            device.AssignSimulationConfig();
            IMDataClass imData = device.listIMdata[0];
            imData.sensorType = SensorType.mA;
            imData.sensorRange = SensorRange.mA_4to20;
            imData.decimalPlaces = 1;
            imData.scaleOffsetType = ScaleOffsetType.TWOPOINT_INIT;

            ScalingOffsetUC editor = new ScalingOffsetUC();
            Assert.True(editor.LoadUI(imData));
            // Three raw decimals: 4.012 is stored as 4012 and 19.996 as 19996. The output, with
            // one decimal, turns 100.0 into 1000.
            Assert.Equal(3, editor.g_DPinput);
            MethodInfo onClick = typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
            editor.txtRawVal.Text = "4.012";
            onClick.Invoke(Find<Button>(editor, "btnCapture1"), new object[] { EventArgs.Empty });
            editor.txtRawVal.Text = "19.996";
            onClick.Invoke(Find<Button>(editor, "btnCapture2"), new object[] { EventArgs.Empty });
            Find<NumericUpDown>(editor, "numZeroOut").Value = 0m;
            Find<NumericUpDown>(editor, "numSpanOut").Value = 100m;

            imData.scaleOffsetType = editor.gScaleOffsetType;
            Assert.True(editor.GetScaleOffset(ref imData.scalar, ref imData.offset));
            imData.zeroPt1_In = editor.g_zeroPt1_In;
            imData.spanPt2_In = editor.g_spanPt2_In;
            imData.zeroPt1_Out = editor.g_zeroPt1_Out;
            imData.spanPt2_Out = editor.g_spanPt2_Out;

            Assert.Equal(ScaleOffsetType.TWOPOINT_CUSTOM, imData.scaleOffsetType);
            Assert.Equal(new[] { 4012, 19996, 0, 1000 }, new[] { imData.zeroPt1_In, imData.spanPt2_In, imData.zeroPt1_Out, imData.spanPt2_Out });
            // value = raw * scalar + offset, in tenths
            Assert.Equal(0, Math.Round(4012 * imData.scalar + imData.offset));
            // Here scalar = 1000 / (19996 - 4012) ≈ 0.06256 and offset ≈ -4012 × 0.06256 ≈ -251.0,
            // so the span point maps to 1000, which is 100.0.
            Assert.Equal(1000, Math.Round(19996 * imData.scalar + imData.offset));
        }
    }
}
