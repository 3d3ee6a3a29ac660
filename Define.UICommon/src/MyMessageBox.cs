/*
 * Each overload builds a MyMessageBoxInstance from the given message and any icon or button
 * choice, calls ShowDialog on it, and returns that DialogResult unchanged.
 */
using System.Windows.Forms;

namespace Define.UICommon
{
    public static class MyMessageBox
    {
      
      
        public enum Icons { TICK, CROSS, EXCLAMATION, INFORMATION, NONE}
        /// <summary>
        /// Button sets can only be chosen through the three-argument overloads.
        /// </summary>
        public enum Buttons { OK, ABORT, CONTINUE,YES_NO, RETRY_YES_NO, RETRY_SKIP_ENDTEST}

        /// <summary>
        /// Icon and buttons are left to the instance constructor.
        /// </summary>
        public static DialogResult Show(string message)
        {
            MyMessageBoxInstance mb = new  MyMessageBoxInstance(message);
            return mb.ShowDialog();
        }


        public static DialogResult Show(string message, Icons iconSel)
        {
            MyMessageBoxInstance mb = new MyMessageBoxInstance(message,iconSel);
            return mb.ShowDialog();
        }

        public static DialogResult Show(string message, Icons iconSel, Buttons btns)
        {
            MyMessageBoxInstance mb = new MyMessageBoxInstance(message, iconSel,btns);
            return mb.ShowDialog();
        }

        /// <summary>
        /// This is the only overload for several messages, and it requires icon and buttons.
        /// </summary>
        public static DialogResult Show(string[] messages, Icons iconSel, Buttons btns)
        {
            MyMessageBoxInstance mb = new MyMessageBoxInstance(messages, iconSel, btns);
            return mb.ShowDialog();
        }

    }
}
