/*
 * Tests shared dialogs by arranging, before the blocking call, for a control to be clicked once
 * the dialog is up. ClickWhenShown polls the open forms with a WinForms timer. Click finds a
 * control by Name or Text and raises its protected OnClick by reflection. One test checks the
 * button MyMessageBox returns; the other picks a product and checks its stamped and displayed
 * codes.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Define.ProductInfo;
using Define.ProductPicker;
using Define.UICommon;
using Xunit;

namespace WorkBench.Tests
{
    [Collection("WinForms")]
    public class UICommonTests
    {
        /// <summary>Clicks the first control under root whose Name or Text is key, as a mouse click would.</summary>
        static void Click(Control root, string key)
        {
            Control c = Find(root, key);
            Assert.NotNull(c);
            // OnClick is protected, so reflection is used; it raises the Click event without any
            // mouse input.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        static Control Find(Control root, string key)
        {
            foreach (Control c in root.Controls)
            {
                // The search is depth-first: a matching parent wins over its children, and
                // matching on Text finds captioned controls such as "Select".
                if (c.Name == key || c.Text == key)
                    return c;
                Control inner = Find(c, key);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        /// <summary>Clicks key on the first shown form of type T; closes every form after 10 s so a test cannot hang.</summary>
        static void ClickWhenShown<T>(string key) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is T && f.Visible)
                    {
                        // The timer is disposed before the click, so it cannot tick again while
                        // the click's handler runs.
                        timer.Dispose();
                        Click(f, key);
                        return;
                    }
                }
                // 200 ticks of 50 ms give the 10-second limit.
                if (++ticks > 200)
                {
                    timer.Dispose();
                    // The loop runs backwards because closing a form removes it from OpenForms.
                    for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                        Application.OpenForms[i].Close();
                }
            };
            timer.Start();
        }

        [Fact]
        public void MessageBoxReturnsTheButtonPressed()
        {
            // Armed before Show because Show does not return until a button is pressed.
            ClickWhenShown<MyMessageBoxInstance>("pnlNo");

            Assert.Equal(DialogResult.No, MyMessageBox.Show("Overwrite the file?", MyMessageBox.Icons.EXCLAMATION, MyMessageBox.Buttons.YES_NO));
        }

        [Fact]
        public void PickedProductIsStampedAndDisplayed()
        {
            ProductPicker picker = new ProductPicker(new StampProductInfo(), OEM_Comp.DEFINE, true);
            FormContainer form = new FormContainer(picker, false, "Product");
            // Clicked only once the form is shown, so the picker's controls exist; the keys are
            // clicked in order: device, port, module count, then Select.
            form.FormShown += (s, e) =>
            {
                foreach (string key in new[] { "ZEN-IOT", "WiFi", "8", "Select" })
                    Click(picker, key);
            };

            Assert.Equal(DialogResult.OK, form.ShowDialog());

            StampProductInfo stamp = picker.stampProductInfo;
            ProductInfo info = new ProductInfo(SoftwareType.WORKBENCH);
            Assert.Equal("1:ZEN-IOT:LV:WIFI_GECKO", info.GetFullStampableProductCode_Zens(stamp.deviceType, stamp.powerSupply, stamp.port1Type));
            // The module count of 8 appears as "-8-" in the displayable code.
            Assert.Equal("ZEN-IOT-8-WIFI", info.GetFullDisplayableProductCode_Zens(stamp, picker.modules.Length));
        }
    }
}
