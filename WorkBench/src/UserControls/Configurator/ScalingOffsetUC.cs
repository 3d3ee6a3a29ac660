/*
 * The control edits a channel's scaling in steps. LoadUI maps the stored scaling type and sensor
 * range to one page and copies the channel's points, K-factor and units into fields. It fills the
 * controls while isLoading holds back ValueChanged, and returns false for types it does not edit.
 * GetScaleOffset reads the visible page back, writes the fields and returns scalar and offset;
 * before any successful LoadUI it returns false. The constructor sends clicks on direct children
 * of the control and its four panels to the static ControlsClicked, except Done and the capture
 * buttons, which have their own handlers.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Define.UICommon;
using Define.Utilities;
using WorkBench.DataClasses;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// The scaling editor InputsUC shows under its scaling row. LoadUI picks the page from the
    /// channel's scaling type and range: two points (custom span, or live two-point calibration
    /// with the raw value MainUC writes into txtRawVal), a scale factor and offset (counters), a
    /// K-factor (flow count, flow rate with its output units) or pulses per revolution (RPM).
    /// GetScaleOffset turns the page into the scalar and offset the device applies:
    /// value = raw * scalar + offset, raw with g_DPinput decimals and value with the channel's
    /// decimal places. The events are static: InputsUC subscribes to the type.
    /// </summary>
    public class ScalingOffsetUC : UserControl
    {
        public static event EventHandler ValueChanged;
        public static event EventHandler ControlsClicked;
        public static event EventHandler DoneClicked;

        /// <summary>
        /// The page LoadUI picked. It stays NULL until a LoadUI call returns true, and
        /// GetScaleOffset's switch has no case for NULL.
        /// </summary>
        public ScaleOffsetType gScaleOffsetType = ScaleOffsetType.NULL;
        /// <summary>
        /// Points are stored as scaled integers: input points times 10^g_DPinput and output points
        /// times 10^g_DPoutput, so 4.00 mA with 2 input decimals is 400.
        /// </summary>
        public int g_zeroPt1_In, g_spanPt2_In, g_zeroPt1_Out, g_spanPt2_Out;
        public float kFactorRPM = 1.0f;
        /// <summary>
        /// Packed unit index, volume index * 3 + time index; L per minute is 1 * 3 + 1 = 4.
        /// </summary>
        public ushort flowRate_outputUnits;
        /// <summary>
        /// Decimal places of the raw input (IMDataClass.GetScalingDPinputFromSensorConfig).
        /// </summary>
        public int g_DPinput;
        /// <summary>
        /// The channel's decimal places (imData.decimalPlaces), used to scale the output points,
        /// the counter scalar and offset, and the pulse scalars.
        /// </summary>
        private int g_DPoutput;
        /// <summary>
        /// True only while LoadUI assigns control values, so those assignments do not raise
        /// ValueChanged.
        /// </summary>
        private bool isLoading = false;

        /// <summary>
        /// Indexed by cmbTime.SelectedIndex in the order second, minute, hour.
        /// </summary>
        private static readonly int[] flowRateTimeMultipliers = new int[] { 1, 60, 3600 };

        public ScalingOffsetUC()
        {
            InitializeComponent();
            // Only direct children are wired, not controls nested deeper. btnCapture_Click raises
            // ControlsClicked itself after it sets a value, so the capture buttons are left out
            // here.
            foreach (Control c in new Control[] { this, pnlSpan, pnlCounter, pnlKFactor, pnlRaw })
                foreach (Control child in c.Controls)
                    if (child != btnDone && child != btnCapture1 && child != btnCapture2)
                        child.Click += new EventHandler(Gen_Click);
        }

        #region Methods

        /// <summary>
        /// Shows the page for the channel. False when the channel's scaling type has nothing to
        /// edit (factory, none).
        /// </summary>
        public bool LoadUI(IMDataClass imData)
        {
            // Init and customised types share a page. For the custom family the current sensor
            // range decides the page, so a CUSTOM_SPAN channel whose range is FlowRate gets the
            // flow rate page.
            ScaleOffsetType type = imData.scaleOffsetType;
            if (type == ScaleOffsetType.TWOPOINT_INIT || type == ScaleOffsetType.TWOPOINT_CUSTOM)
                gScaleOffsetType = ScaleOffsetType.TWOPOINT_CUSTOM;
            else if (type == ScaleOffsetType.CUSTOM_INIT || type == ScaleOffsetType.CUSTOM_SPAN || type == ScaleOffsetType.CUSTOM_COUNTERGEN ||
                     type == ScaleOffsetType.CUSTOM_FLOWCOUNT || type == ScaleOffsetType.CUSTOM_FLOWRATE || type == ScaleOffsetType.CUSTOM_RPM)
            {
                switch (imData.sensorRange)
                {
                    case SensorRange.CountFast:
                    case SensorRange.CountDebounced: gScaleOffsetType = ScaleOffsetType.CUSTOM_COUNTERGEN; break;
                    case SensorRange.FlowCount: gScaleOffsetType = ScaleOffsetType.CUSTOM_FLOWCOUNT; break;
                    case SensorRange.FlowRate: gScaleOffsetType = ScaleOffsetType.CUSTOM_FLOWRATE; break;
                    case SensorRange.RPM: gScaleOffsetType = ScaleOffsetType.CUSTOM_RPM; break;
                    default: gScaleOffsetType = ScaleOffsetType.CUSTOM_SPAN; break;
                }
            }
            else
                return false;

            // Set before any control value or combo index is assigned below, because each
            // assignment can fire Gen_ValueChanged.
            isLoading = true;

            // The fields are loaded first so that the default span below and the control setup
            // both use this channel's decimal places.
            g_DPinput = imData.GetScalingDPinputFromSensorConfig();
            g_DPoutput = imData.decimalPlaces;
            g_zeroPt1_In = imData.zeroPt1_In;
            g_spanPt2_In = imData.spanPt2_In;
            g_zeroPt1_Out = imData.zeroPt1_Out;
            g_spanPt2_Out = imData.spanPt2_Out;
            kFactorRPM = imData.flowCountRate_Kfactor_RPM;
            flowRate_outputUnits = imData.flowRate_outputUnits;

            bool isSpan = gScaleOffsetType == ScaleOffsetType.CUSTOM_SPAN || gScaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM;
            bool isTwoPoint = gScaleOffsetType == ScaleOffsetType.TWOPOINT_CUSTOM;

            // Points not yet customised start as the 1:1 default span of the range
            if (isSpan && type != ScaleOffsetType.CUSTOM_SPAN && type != ScaleOffsetType.TWOPOINT_CUSTOM)
            {
                decimal inLo = 0, inHi = 0, outLo = 0, outHi = 0;
                GetDefaultSpan(imData.sensorType, imData.sensorRange, ref inLo, ref inHi, ref outLo, ref outHi);
                // The casts truncate toward zero. For mA_4to20 with 3 input decimals the input
                // points become 4000 and 20000.
                g_zeroPt1_In = (int)(inLo * Pow10(g_DPinput));
                g_spanPt2_In = (int)(inHi * Pow10(g_DPinput));
                g_zeroPt1_Out = (int)(outLo * Pow10(g_DPoutput));
                g_spanPt2_Out = (int)(outHi * Pow10(g_DPoutput));
            }

            // pnlSpan, pnlCounter and pnlKFactor share one location, and the conditions here make
            // at most one of them visible. pnlRaw, above them, shows only for live two-point
            // calibration.
            pnlSpan.Visible = isSpan;
            pnlRaw.Visible = isTwoPoint;
            btnCapture1.Visible = btnCapture2.Visible = isTwoPoint;
            pnlCounter.Visible = gScaleOffsetType == ScaleOffsetType.CUSTOM_COUNTERGEN;
            pnlKFactor.Visible = gScaleOffsetType == ScaleOffsetType.CUSTOM_FLOWCOUNT || gScaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE || gScaleOffsetType == ScaleOffsetType.CUSTOM_RPM;
            lblUnits.Visible = cmbVolume.Visible = lblSlash.Visible = cmbTime.Visible = gScaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE;

            if (isSpan)
            {
                lblTitle.Text = isTwoPoint ? "Live 2-Point Calibration" : "Custom Scaling";
                Helper.SetupNumControlForDP(numZeroIn, g_DPinput, int.MinValue, int.MaxValue);
                Helper.SetupNumControlForDP(numSpanIn, g_DPinput, int.MinValue, int.MaxValue);
                Helper.SetupNumControlForDP(numZeroOut, g_DPoutput, int.MinValue, int.MaxValue);
                Helper.SetupNumControlForDP(numSpanOut, g_DPoutput, int.MinValue, int.MaxValue);
                // Dividing by the power of ten turns a stored point back into the value shown, so
                // 400 with 2 decimals shows 4.00.
                numZeroIn.Value = g_zeroPt1_In / Pow10(g_DPinput);
                numSpanIn.Value = g_spanPt2_In / Pow10(g_DPinput);
                numZeroOut.Value = g_zeroPt1_Out / Pow10(g_DPoutput);
                numSpanOut.Value = g_spanPt2_Out / Pow10(g_DPoutput);
                // Cleared so a capture before a new live value is written parses nothing and
                // changes no point.
                txtRawVal.Text = "";
            }
            else if (gScaleOffsetType == ScaleOffsetType.CUSTOM_COUNTERGEN)
            {
                // Counts are whole numbers: the factor is display units per count
                lblTitle.Text = "Custom Scaling";
                Helper.SetupNumControlForDP(numOffset, g_DPoutput, int.MinValue, int.MaxValue);
                // Scalar and offset are kept scaled by 10^g_DPoutput, so a stored scalar of 25
                // with 2 decimals shows as 0.25 per count.
                UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref numScalar, (decimal)imData.scalar / Pow10(g_DPoutput));
                UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref numOffset, imData.offset / Pow10(g_DPoutput));
            }
            else
            {
                bool isRPM = gScaleOffsetType == ScaleOffsetType.CUSTOM_RPM;
                lblTitle.Text = isRPM ? "RPM Scaling" : (gScaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE ? "Flow Rate Scaling" : "Flow Count Scaling");
                lblKFactor.Text = isRPM ? "Pulses per revolution:" : "K-factor (pulses per unit):";
                UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref numKFactor, (decimal)kFactorRPM);
                // cmbVolume has 4 items and cmbTime has 3, so a stored index of 12 or more falls
                // back to 0. An index of 4 splits into volume 1 and time 1.
                int units = flowRate_outputUnits < cmbVolume.Items.Count * cmbTime.Items.Count ? flowRate_outputUnits : 0;
                cmbVolume.SelectedIndex = units / cmbTime.Items.Count;
                cmbTime.SelectedIndex = units % cmbTime.Items.Count;
            }

            isLoading = false;
            return true;
        }

        /// <summary>
        /// The scalar and offset of the page shown; the points, K-factor and units are kept in
        /// the g_ fields, kFactorRPM and flowRate_outputUnits. False, with a message, when the page
        /// gives no scaling (two equal input points, a K-factor of zero).
        /// </summary>
        public bool GetScaleOffset(ref float scalar, ref int offset)
        {
            // Both powers are computed once and shared by every page's conversion.
            decimal inExp = Pow10(g_DPinput), outExp = Pow10(g_DPoutput);

            switch (gScaleOffsetType)
            {
                case ScaleOffsetType.CUSTOM_SPAN:
                case ScaleOffsetType.TWOPOINT_CUSTOM:
                    // Both input values are rounded to stored integers before they are compared.
                    // Values that differ only beyond the input decimals count as equal, which
                    // keeps the divisor of the scalar nonzero.
                    int zeroIn = (int)Math.Round(numZeroIn.Value * inExp), spanIn = (int)Math.Round(numSpanIn.Value * inExp);
                    if (zeroIn == spanIn)
                    {
                        MyMessageBox.Show("The two input values must differ.", MyMessageBox.Icons.EXCLAMATION);
                        return false;
                    }
                    g_zeroPt1_In = zeroIn;
                    g_spanPt2_In = spanIn;
                    g_zeroPt1_Out = (int)Math.Round(numZeroOut.Value * outExp);
                    g_spanPt2_Out = (int)Math.Round(numSpanOut.Value * outExp);
                    // as IMDataClass rebuilds it from the points
                    scalar = (float)((decimal)(g_spanPt2_Out - g_zeroPt1_Out) / (decimal)(g_spanPt2_In - g_zeroPt1_In));
                    // Worked example: inputs 4000 and 20000 (4 to 20 mA, 3 decimals) and outputs 0
                    // and 1000 (0 to 100, 1 decimal) give scalar 1000 / 16000 = 0.0625. The offset
                    // is Ceiling(1000 - 20000 * 0.0625) = -250, so raw 4000 gives 250 - 250 = 0.
                    // The offset comes from point 2 and the float scalar, and Ceiling rounds any
                    // fractional remainder up.
                    offset = (int)Math.Ceiling((decimal)g_spanPt2_Out - ((decimal)g_spanPt2_In * (decimal)scalar));
                    return true;

                case ScaleOffsetType.CUSTOM_COUNTERGEN:
                    // Counts carry no decimals, so the per-count factor is only scaled to the
                    // output decimals. A factor of 0.25 with 2 decimals gives scalar 25 and shows
                    // 0.25 per count.
                    scalar = (float)(numScalar.Value * outExp);
                    offset = (int)Math.Round(numOffset.Value * outExp);
                    return true;

                case ScaleOffsetType.CUSTOM_FLOWCOUNT:
                case ScaleOffsetType.CUSTOM_FLOWRATE:
                case ScaleOffsetType.CUSTOM_RPM:
                    // numKFactor has no Minimum set in the designer, so the NumericUpDown default
                    // of 0 applies. The test below rejects that zero before it is used as a
                    // divisor.
                    decimal k = numKFactor.Value;
                    if (k <= 0)
                    {
                        MyMessageBox.Show("The " + (gScaleOffsetType == ScaleOffsetType.CUSTOM_RPM ? "pulses per revolution" : "K-factor") + " must be more than 0.", MyMessageBox.Icons.EXCLAMATION);
                        return false;
                    }
                    // The field is updated only after the value passes the check, so a rejected
                    // entry leaves the last accepted K-factor in place.
                    kFactorRPM = (float)k;
                    // Every pulse page scales from zero, so zero pulses or 0 Hz always show 0.
                    offset = 0;
                    // Flow count example: with K = 100 and 2 output decimals the scalar is 100 /
                    // 100 = 1. 100 counts give 100, shown as 1.00 units.
                    if (gScaleOffsetType == ScaleOffsetType.CUSTOM_FLOWCOUNT)
                    {
                        // counts / K units
                        scalar = (float)(outExp / k);
                    }
                    else if (gScaleOffsetType == ScaleOffsetType.CUSTOM_FLOWRATE)
                    {
                        // Hz / K units per second, times 60 or 3600 per minute or hour
                        flowRate_outputUnits = (ushort)(cmbVolume.SelectedIndex * cmbTime.Items.Count + cmbTime.SelectedIndex);
                        // Flow rate example: with K = 50, minute, 1 input decimal and 2 output
                        // decimals the scalar is 60 * 100 / (10 * 50) = 12. A raw 10.0 Hz, stored
                        // as 100, gives 1200, shown as 12.00 per minute. The combo pair is also
                        // packed back into flowRate_outputUnits.
                        scalar = (float)(flowRateTimeMultipliers[cmbTime.SelectedIndex] * outExp / (inExp * k));
                    }
                    else
                    {
                        // Hz * 60 / pulses per revolution
                        scalar = (float)(60 * outExp / (inExp * k));
                    }
                    // For RPM with 4 pulses per revolution and no input or output decimals the
                    // scalar is 60 / 4 = 15, so 10 Hz shows 150 RPM.
                    return true;
            }

            // Reached when no page was loaded or the type is not one of the editable pages. scalar
            // and offset are left unchanged.
            return false;
        }

        /// <summary>
        /// The 1:1 span of a range: input points in raw counts (input decimal places), output
        /// points in the range's default decimal places, so the two give scalar 1 and offset 0
        /// where the default display shows the input as it is.
        /// </summary>
        public static void GetDefaultValues_Span(Define.ProductInfo.DeviceType deviceType, SensorType sensorType, SensorRange sensorRange,
            ref int zeroPt1_In, ref int spanPt2_In, ref int zeroPt1_Out, ref int spanPt2_Out)
        {
            decimal inLo = 0, inHi = 0, outLo = 0, outHi = 0;
            GetDefaultSpan(sensorType, sensorRange, ref inLo, ref inHi, ref outLo, ref outHi);

            // A new IMDataClass is set up with only type and range so the same input-decimal
            // lookup as LoadUI can be reused. dpOut is seeded with dpIn before it is passed by
            // ref.
            IMDataClass imData = new IMDataClass();
            imData.sensorType = sensorType;
            imData.sensorRange = sensorRange;
            int dpIn = imData.GetScalingDPinputFromSensorConfig();
            int dpOut = dpIn;
            IMDataClass.GetDefaultDPFromSensorTypeAndRange(new Device(deviceType), sensorType, sensorRange, ref dpOut);

            // As in LoadUI the casts truncate. POT_0to18 with 2 input decimals and 1 output
            // decimal would give inputs 0 and 1800 and outputs 0 and 1000.
            zeroPt1_In = (int)(inLo * Pow10(dpIn));
            spanPt2_In = (int)(inHi * Pow10(dpIn));
            zeroPt1_Out = (int)(outLo * Pow10(dpOut));
            spanPt2_Out = (int)(outHi * Pow10(dpOut));
        }

        /// <summary>
        /// Low and high end of the range in its own units; a potentiometer's output is 0 to 100 %.
        /// Other ranges keep 0 to 100.
        /// </summary>
        private static void GetDefaultSpan(SensorType sensorType, SensorRange sensorRange, ref decimal inLo, ref decimal inHi, ref decimal outLo, ref decimal outHi)
        {
            // Any range not listed below, counters and pulse ranges included, keeps the 0 to 100
            // input span.
            inLo = 0;
            inHi = 100;
            switch (sensorRange)
            {
                case SensorRange.mA_0to20:
                case SensorRange.mA_0to20_flowRate: inHi = 20; break;
                case SensorRange.mA_4to20:
                case SensorRange.mA_4to20_flowRate: inLo = 4; inHi = 20; break;
                case SensorRange.V_0to1:
                case SensorRange.POT_0to1: inHi = 1; break;
                case SensorRange.V_0to10:
                case SensorRange.V_0to10_flowRate: inHi = 10; break;
                case SensorRange.V_neg10to10_DC: inLo = -10; inHi = 10; break;
                case SensorRange.V_neg10to30_DC: inLo = -10; inHi = 30; break;
                case SensorRange.V_0to18:
                case SensorRange.POT_0to18: inHi = 18; break;
                case SensorRange.mV_0to200: inHi = 200; break;
                case SensorRange.V_300_DC: inHi = 300; break;
                case SensorRange.FreqGen: inHi = 2000; break;
                case SensorRange.Atten_1dp: inHi = 1000; break;
            }

            outLo = inLo;
            outHi = inHi;
            // Only the output span is replaced for a potentiometer. POT_0to18 keeps inputs 0 to 18
            // and maps them to outputs 0 to 100.
            if (sensorType == SensorType.POT)
            {
                outLo = 0;
                outHi = 100;
            }
        }

        /// <summary>
        /// Exact decimal power of ten by repeated multiplication; 3 gives 1000, and 0 or a negative
        /// count gives 1.
        /// </summary>
        private static decimal Pow10(int dp)
        {
            decimal exp = 1;
            for (int i = 0; i < dp; i++)
                exp *= 10;
            return exp;
        }

        #endregion Methods

        #region UI Events

        private void Gen_ValueChanged(object sender, EventArgs e)
        {
            // Control assignments made inside LoadUI are not reported. Edits by the user, and
            // values set by a capture, are.
            if (isLoading)
                return;
            EventHandler handle = ValueChanged;
            if (handle != null)
                handle(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared by every child wired in the constructor and called by the capture handler.
        /// Because the event is static, a subscriber cannot tell which instance raised it except
        /// through the sender.
        /// </summary>
        private void Gen_Click(object sender, EventArgs e)
        {
            EventHandler handle = ControlsClicked;
            if (handle != null)
                handle(this, EventArgs.Empty);
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            EventHandler handle = DoneClicked;
            if (handle != null)
                handle(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes the live raw value as the point's input value.
        /// </summary>
        private void btnCapture_Click(object sender, EventArgs e)
        {
            decimal raw;
            // Parsed with the invariant culture and float style. Empty or unparsable text returns
            // here, so no point changes and no event is raised.
            if (!decimal.TryParse(txtRawVal.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out raw))
                return;
            // The button that was clicked picks the point: btnCapture1 sets the point 1 input and
            // the other button sets the point 2 input.
            if (sender == btnCapture1)
                UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref numZeroIn, raw);
            else
                UIHelper.AssignValueAsMinMaxIfOutOfBounds(ref numSpanIn, raw);
            // ControlsClicked is raised after the value is assigned. If the assignment changed the
            // value, ValueChanged has already fired through Gen_ValueChanged.
            Gen_Click(sender, e);
        }

        #endregion UI Events

        #region Component Designer generated code

        private Label lblTitle;
        private Panel pnlRaw;
        private Label lblRaw;
        /// <summary>
        /// Public and read-only in the UI: the live raw value is written into it from outside, and
        /// btnCapture_Click parses it.
        /// </summary>
        public TextBox txtRawVal;
        private Panel pnlSpan;
        private Label lblInputHeader;
        private Label lblDisplayHeader;
        private Label lblPt1;
        private NumericUpDown numZeroIn;
        private Label lblEquals1;
        private NumericUpDown numZeroOut;
        private Button btnCapture1;
        private Label lblPt2;
        private NumericUpDown numSpanIn;
        private Label lblEquals2;
        private NumericUpDown numSpanOut;
        private Button btnCapture2;
        private Panel pnlCounter;
        private Label lblScalar;
        private NumericUpDown numScalar;
        private Label lblOffset;
        private NumericUpDown numOffset;
        private Panel pnlKFactor;
        private Label lblKFactor;
        private NumericUpDown numKFactor;
        private Label lblUnits;
        private ComboBox cmbVolume;
        private Label lblSlash;
        private ComboBox cmbTime;
        private Button btnDone;

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlRaw = new System.Windows.Forms.Panel();
            this.lblRaw = new System.Windows.Forms.Label();
            this.txtRawVal = new System.Windows.Forms.TextBox();
            this.pnlSpan = new System.Windows.Forms.Panel();
            this.lblInputHeader = new System.Windows.Forms.Label();
            this.lblDisplayHeader = new System.Windows.Forms.Label();
            this.lblPt1 = new System.Windows.Forms.Label();
            this.numZeroIn = new System.Windows.Forms.NumericUpDown();
            this.lblEquals1 = new System.Windows.Forms.Label();
            this.numZeroOut = new System.Windows.Forms.NumericUpDown();
            this.btnCapture1 = new System.Windows.Forms.Button();
            this.lblPt2 = new System.Windows.Forms.Label();
            this.numSpanIn = new System.Windows.Forms.NumericUpDown();
            this.lblEquals2 = new System.Windows.Forms.Label();
            this.numSpanOut = new System.Windows.Forms.NumericUpDown();
            this.btnCapture2 = new System.Windows.Forms.Button();
            this.pnlCounter = new System.Windows.Forms.Panel();
            this.lblScalar = new System.Windows.Forms.Label();
            this.numScalar = new System.Windows.Forms.NumericUpDown();
            this.lblOffset = new System.Windows.Forms.Label();
            this.numOffset = new System.Windows.Forms.NumericUpDown();
            this.pnlKFactor = new System.Windows.Forms.Panel();
            this.lblKFactor = new System.Windows.Forms.Label();
            this.numKFactor = new System.Windows.Forms.NumericUpDown();
            this.lblUnits = new System.Windows.Forms.Label();
            this.cmbVolume = new System.Windows.Forms.ComboBox();
            this.lblSlash = new System.Windows.Forms.Label();
            this.cmbTime = new System.Windows.Forms.ComboBox();
            this.btnDone = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numZeroIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZeroOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpanIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpanOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScalar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numKFactor)).BeginInit();
            this.pnlRaw.SuspendLayout();
            this.pnlSpan.SuspendLayout();
            this.pnlCounter.SuspendLayout();
            this.pnlKFactor.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(300, 16);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Custom Scaling";
            // 
            // pnlRaw
            // 
            this.pnlRaw.Controls.Add(this.lblRaw);
            this.pnlRaw.Controls.Add(this.txtRawVal);
            this.pnlRaw.Location = new System.Drawing.Point(10, 30);
            this.pnlRaw.Name = "pnlRaw";
            this.pnlRaw.Size = new System.Drawing.Size(400, 26);
            this.pnlRaw.TabIndex = 1;
            // 
            // lblRaw
            // 
            this.lblRaw.Location = new System.Drawing.Point(0, 4);
            this.lblRaw.Name = "lblRaw";
            this.lblRaw.Size = new System.Drawing.Size(110, 16);
            this.lblRaw.TabIndex = 0;
            this.lblRaw.Text = "Live input value:";
            // 
            // txtRawVal
            // 
            this.txtRawVal.Location = new System.Drawing.Point(115, 1);
            this.txtRawVal.Name = "txtRawVal";
            this.txtRawVal.ReadOnly = true;
            this.txtRawVal.Size = new System.Drawing.Size(110, 20);
            this.txtRawVal.TabIndex = 1;
            // 
            // pnlSpan
            // 
            this.pnlSpan.Controls.Add(this.lblInputHeader);
            this.pnlSpan.Controls.Add(this.lblDisplayHeader);
            this.pnlSpan.Controls.Add(this.lblPt1);
            this.pnlSpan.Controls.Add(this.numZeroIn);
            this.pnlSpan.Controls.Add(this.lblEquals1);
            this.pnlSpan.Controls.Add(this.numZeroOut);
            this.pnlSpan.Controls.Add(this.btnCapture1);
            this.pnlSpan.Controls.Add(this.lblPt2);
            this.pnlSpan.Controls.Add(this.numSpanIn);
            this.pnlSpan.Controls.Add(this.lblEquals2);
            this.pnlSpan.Controls.Add(this.numSpanOut);
            this.pnlSpan.Controls.Add(this.btnCapture2);
            this.pnlSpan.Location = new System.Drawing.Point(10, 60);
            this.pnlSpan.Name = "pnlSpan";
            this.pnlSpan.Size = new System.Drawing.Size(400, 80);
            this.pnlSpan.TabIndex = 2;
            // 
            // lblInputHeader
            // 
            this.lblInputHeader.Location = new System.Drawing.Point(60, 0);
            this.lblInputHeader.Name = "lblInputHeader";
            this.lblInputHeader.Size = new System.Drawing.Size(100, 16);
            this.lblInputHeader.TabIndex = 0;
            this.lblInputHeader.Text = "Input";
            // 
            // lblDisplayHeader
            // 
            this.lblDisplayHeader.Location = new System.Drawing.Point(190, 0);
            this.lblDisplayHeader.Name = "lblDisplayHeader";
            this.lblDisplayHeader.Size = new System.Drawing.Size(100, 16);
            this.lblDisplayHeader.TabIndex = 1;
            this.lblDisplayHeader.Text = "Display";
            // 
            // lblPt1
            // 
            this.lblPt1.Location = new System.Drawing.Point(0, 24);
            this.lblPt1.Name = "lblPt1";
            this.lblPt1.Size = new System.Drawing.Size(55, 16);
            this.lblPt1.TabIndex = 2;
            this.lblPt1.Text = "Point 1:";
            // 
            // numZeroIn
            // 
            this.numZeroIn.Location = new System.Drawing.Point(60, 22);
            this.numZeroIn.Name = "numZeroIn";
            this.numZeroIn.Size = new System.Drawing.Size(100, 20);
            this.numZeroIn.TabIndex = 3;
            this.numZeroIn.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblEquals1
            // 
            this.lblEquals1.Location = new System.Drawing.Point(168, 24);
            this.lblEquals1.Name = "lblEquals1";
            this.lblEquals1.Size = new System.Drawing.Size(16, 16);
            this.lblEquals1.TabIndex = 4;
            this.lblEquals1.Text = "=";
            // 
            // numZeroOut
            // 
            this.numZeroOut.Location = new System.Drawing.Point(190, 22);
            this.numZeroOut.Name = "numZeroOut";
            this.numZeroOut.Size = new System.Drawing.Size(100, 20);
            this.numZeroOut.TabIndex = 5;
            this.numZeroOut.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // btnCapture1
            // 
            this.btnCapture1.Location = new System.Drawing.Point(300, 20);
            this.btnCapture1.Name = "btnCapture1";
            this.btnCapture1.Size = new System.Drawing.Size(75, 23);
            this.btnCapture1.TabIndex = 6;
            this.btnCapture1.Text = "Capture";
            this.btnCapture1.UseVisualStyleBackColor = true;
            this.btnCapture1.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // lblPt2
            // 
            this.lblPt2.Location = new System.Drawing.Point(0, 54);
            this.lblPt2.Name = "lblPt2";
            this.lblPt2.Size = new System.Drawing.Size(55, 16);
            this.lblPt2.TabIndex = 7;
            this.lblPt2.Text = "Point 2:";
            // 
            // numSpanIn
            // 
            this.numSpanIn.Location = new System.Drawing.Point(60, 52);
            this.numSpanIn.Name = "numSpanIn";
            this.numSpanIn.Size = new System.Drawing.Size(100, 20);
            this.numSpanIn.TabIndex = 8;
            this.numSpanIn.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblEquals2
            // 
            this.lblEquals2.Location = new System.Drawing.Point(168, 54);
            this.lblEquals2.Name = "lblEquals2";
            this.lblEquals2.Size = new System.Drawing.Size(16, 16);
            this.lblEquals2.TabIndex = 9;
            this.lblEquals2.Text = "=";
            // 
            // numSpanOut
            // 
            this.numSpanOut.Location = new System.Drawing.Point(190, 52);
            this.numSpanOut.Name = "numSpanOut";
            this.numSpanOut.Size = new System.Drawing.Size(100, 20);
            this.numSpanOut.TabIndex = 10;
            this.numSpanOut.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // btnCapture2
            // 
            this.btnCapture2.Location = new System.Drawing.Point(300, 50);
            this.btnCapture2.Name = "btnCapture2";
            this.btnCapture2.Size = new System.Drawing.Size(75, 23);
            this.btnCapture2.TabIndex = 11;
            this.btnCapture2.Text = "Capture";
            this.btnCapture2.UseVisualStyleBackColor = true;
            this.btnCapture2.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // pnlCounter
            // 
            this.pnlCounter.Controls.Add(this.lblScalar);
            this.pnlCounter.Controls.Add(this.numScalar);
            this.pnlCounter.Controls.Add(this.lblOffset);
            this.pnlCounter.Controls.Add(this.numOffset);
            this.pnlCounter.Location = new System.Drawing.Point(10, 60);
            this.pnlCounter.Name = "pnlCounter";
            this.pnlCounter.Size = new System.Drawing.Size(400, 80);
            this.pnlCounter.TabIndex = 3;
            // 
            // lblScalar
            // 
            this.lblScalar.Location = new System.Drawing.Point(0, 4);
            this.lblScalar.Name = "lblScalar";
            this.lblScalar.Size = new System.Drawing.Size(150, 16);
            this.lblScalar.TabIndex = 0;
            this.lblScalar.Text = "Scale factor (per count):";
            // 
            // numScalar
            // 
            this.numScalar.DecimalPlaces = 6;
            this.numScalar.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            this.numScalar.Location = new System.Drawing.Point(160, 2);
            this.numScalar.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numScalar.Minimum = new decimal(new int[] { 1000000, 0, 0, -2147483648 });
            this.numScalar.Name = "numScalar";
            this.numScalar.Size = new System.Drawing.Size(120, 20);
            this.numScalar.TabIndex = 1;
            this.numScalar.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblOffset
            // 
            this.lblOffset.Location = new System.Drawing.Point(0, 34);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(150, 16);
            this.lblOffset.TabIndex = 2;
            this.lblOffset.Text = "Offset:";
            // 
            // numOffset
            // 
            this.numOffset.Location = new System.Drawing.Point(160, 32);
            this.numOffset.Name = "numOffset";
            this.numOffset.Size = new System.Drawing.Size(120, 20);
            this.numOffset.TabIndex = 3;
            this.numOffset.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // pnlKFactor
            // 
            this.pnlKFactor.Controls.Add(this.lblKFactor);
            this.pnlKFactor.Controls.Add(this.numKFactor);
            this.pnlKFactor.Controls.Add(this.lblUnits);
            this.pnlKFactor.Controls.Add(this.cmbVolume);
            this.pnlKFactor.Controls.Add(this.lblSlash);
            this.pnlKFactor.Controls.Add(this.cmbTime);
            this.pnlKFactor.Location = new System.Drawing.Point(10, 60);
            this.pnlKFactor.Name = "pnlKFactor";
            this.pnlKFactor.Size = new System.Drawing.Size(400, 80);
            this.pnlKFactor.TabIndex = 4;
            // 
            // lblKFactor
            // 
            this.lblKFactor.Location = new System.Drawing.Point(0, 4);
            this.lblKFactor.Name = "lblKFactor";
            this.lblKFactor.Size = new System.Drawing.Size(150, 16);
            this.lblKFactor.TabIndex = 0;
            this.lblKFactor.Text = "K-factor (pulses per unit):";
            // 
            // numKFactor
            // 
            this.numKFactor.DecimalPlaces = 3;
            this.numKFactor.Location = new System.Drawing.Point(160, 2);
            this.numKFactor.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.numKFactor.Name = "numKFactor";
            this.numKFactor.Size = new System.Drawing.Size(120, 20);
            this.numKFactor.TabIndex = 1;
            this.numKFactor.ValueChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblUnits
            // 
            this.lblUnits.Location = new System.Drawing.Point(0, 34);
            this.lblUnits.Name = "lblUnits";
            this.lblUnits.Size = new System.Drawing.Size(150, 16);
            this.lblUnits.TabIndex = 2;
            this.lblUnits.Text = "Output units:";
            // 
            // cmbVolume
            // 
            this.cmbVolume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVolume.Items.AddRange(new object[] {
            "mL",
            "L",
            "gal",
            "cubic"});
            this.cmbVolume.Location = new System.Drawing.Point(160, 31);
            this.cmbVolume.Name = "cmbVolume";
            this.cmbVolume.Size = new System.Drawing.Size(60, 21);
            this.cmbVolume.TabIndex = 3;
            this.cmbVolume.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // lblSlash
            // 
            this.lblSlash.Location = new System.Drawing.Point(224, 34);
            this.lblSlash.Name = "lblSlash";
            this.lblSlash.Size = new System.Drawing.Size(10, 16);
            this.lblSlash.TabIndex = 4;
            this.lblSlash.Text = "/";
            // 
            // cmbTime
            // 
            this.cmbTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTime.Items.AddRange(new object[] {
            "second",
            "minute",
            "hour"});
            this.cmbTime.Location = new System.Drawing.Point(238, 31);
            this.cmbTime.Name = "cmbTime";
            this.cmbTime.Size = new System.Drawing.Size(80, 21);
            this.cmbTime.TabIndex = 5;
            this.cmbTime.SelectedIndexChanged += new System.EventHandler(this.Gen_ValueChanged);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(335, 146);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 5;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // ScalingOffsetUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlRaw);
            this.Controls.Add(this.pnlSpan);
            this.Controls.Add(this.pnlCounter);
            this.Controls.Add(this.pnlKFactor);
            this.Controls.Add(this.btnDone);
            this.Name = "ScalingOffsetUC";
            this.Size = new System.Drawing.Size(420, 178);
            ((System.ComponentModel.ISupportInitialize)(this.numZeroIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numZeroOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpanIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSpanOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScalar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numKFactor)).EndInit();
            this.pnlRaw.ResumeLayout(false);
            this.pnlRaw.PerformLayout();
            this.pnlSpan.ResumeLayout(false);
            this.pnlCounter.ResumeLayout(false);
            this.pnlKFactor.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
