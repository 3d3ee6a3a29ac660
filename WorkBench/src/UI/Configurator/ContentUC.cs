using System;
using System.Windows.Forms;
using Define.Utilities;

namespace WorkBench.UI.Configurator
{
    /// <summary>
    /// Base of the panels shown beside the help page. A panel asks its host to scroll the page to
    /// a section (div), to highlight it and to show or hide it; the host runs the page scripts.
    /// </summary>
    public class ContentUC : UserControl
    {
        public event EventHandler<EventArgs<string, bool>> ToggleDivVisEvent;
        public event EventHandler<EventArgs<string, bool>> SelectDivEvent;
        public event EventHandler<EventArgs<string>> ScrollToDivEvent;

        /// <summary>
        /// The div last selected; "" when none is.
        /// </summary>
        protected string selDiv = "";

        protected void ToggleDivVis(string divID, bool visible)
        {
            EventHandler<EventArgs<string, bool>> handle = ToggleDivVisEvent;
            if (handle != null)
            {
                handle.Invoke(this, new EventArgs<string, bool>(divID, visible));
            }
        }

        /// <summary>
        /// Deselects the previous div, scrolls to divID and selects it.
        /// </summary>
        public void ScrollToDivAndSelect(string divID)
        {
            EventHandler<EventArgs<string, bool>> select = SelectDivEvent;
            if ((select != null) && (selDiv != "") && (selDiv != divID))
            {
                select.Invoke(this, new EventArgs<string, bool>(selDiv, false));
            }
            selDiv = divID;

            EventHandler<EventArgs<string>> scroll = ScrollToDivEvent;
            if (scroll != null)
            {
                scroll.Invoke(this, new EventArgs<string>(divID));
            }
            if (select != null)
            {
                select.Invoke(this, new EventArgs<string, bool>(divID, true));
            }
        }
    }
}
