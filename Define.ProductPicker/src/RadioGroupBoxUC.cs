/*
 * Shows a group box of radio buttons, each paired with a value of type T, and the box grows
 * downward as items are added. items and rads are parallel lists: items[i] is the value of
 * rads[i], and every query walks rads to find the checked button and then returns the value at the
 * same index. SelectionChanged is raised only when a user clicks a button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Define.ProductPicker
{
    public partial class RadioGroupBoxUC<T> : UserControl
    {
        /// <summary>
        /// Backing delegate for SelectionChanged; the accessors below combine and remove handlers
        /// on it.
        /// </summary>
        private  EventHandler SelectionChangedEvent;
        /// <summary>
        /// Occurs when selection is changed
        /// </summary>
        public event EventHandler SelectionChanged
        {
            add { SelectionChangedEvent = (EventHandler)System.Delegate.Combine(SelectionChangedEvent, value); }
            remove { SelectionChangedEvent = (EventHandler)System.Delegate.Remove(SelectionChangedEvent, value); }
         }

        public void SetVisibilityFromItemCount()
        {
            this.Visible = (itemsCount > 0);
        }

        public int itemsCount { get { return items.Count; } }
       
        List<T> items = new List<T>();
        List<RadioButton> rads = new List<RadioButton>();
        /// <summary>
        /// Position of the first radio button inside the group box; each later button goes 6 px
        /// below the previous one.
        /// </summary>
        Point startLoc = new Point(16, 19);

        /// <summary>
        /// width sets the group box width; the control is made 5 px wider than that and 3 px taller
        /// than its designer height.
        /// </summary>
        public RadioGroupBoxUC(string title,int width)
        {
            InitializeComponent();
            groupBox.Text = title;
            groupBox.Size = new Size(width, groupBox.Height);
            this.Size = new Size(width+5, this.Height+3);
        }
        public void AddItem(string name,T item)
        {
            bool isFirst = (items.Count < 1);
            items.Add(item);
            RadioButton rb = new RadioButton();
            rb.AutoSize = true;
            rb.Click += new EventHandler(rad_Click);
            rb.Parent = groupBox;
            rb.Text = name;
            if (isFirst)
            {
                rb.Location = startLoc;
            }
            else
            {
                RadioButton prevRad = rads[rads.Count - 1];
                int y = prevRad.Location.Y + prevRad.Height + 6;
                rb.Location = new Point(prevRad.Location.X, y);
            }
            rads.Add(rb);
            // The group box ends 8 px below the last button and the control 3 px below the group
            // box, so a caller that reads Height after AddItem gets the grown size.
            groupBox.Size = new Size(groupBox.Width, rads[rads.Count - 1].Location.Y + rads[rads.Count - 1].Height + 8);
            this.Size = new Size(this.Width, groupBox.Height+3);
        }

        /// <summary>
        /// Only Click triggers the event, so SelectItem, which sets Checked in code, does not raise
        /// SelectionChanged.
        /// </summary>
        private void rad_Click(object sender, EventArgs e)
        {
            if (SelectionChangedEvent != null)
                SelectionChangedEvent(this, EventArgs.Empty);            
        }

        /// <summary>
        /// Buttons are disposed and both lists are emptied together so their indexes stay paired;
        /// the next AddItem starts again at startLoc and recomputes the height.
        /// </summary>
        public void ClearItems()
        {
            items.Clear();
            for (int i = 0; i < rads.Count; i++)
            {
                rads[i].Visible = false;
                rads[i].Dispose();
                rads[i] = null;
            }
            rads.Clear(); 
        }

        /// <summary>
        /// Indexes at or past the button count are ignored.
        /// </summary>
        public void SelectItem(int index)
        {
            if (index < rads.Count)
                rads[index].Checked = true;
        }

        /// <summary>
        /// Checks every button whose value equals type; radio buttons in one group box uncheck each
        /// other, so with duplicate values the last match stays checked.
        /// </summary>
        public void SelectItem(T type)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Equals(type))
                {
                    rads[i].Checked = true;
                }
            }
        }

        /// <summary>
        /// Returns default(T) when nothing is checked or the group is empty, so callers use
        /// SelectionMade when they need to tell the two apart.
        /// </summary>
        public T GetSelectedItem()
        {
            for (int i = 0; i < rads.Count; i++)
            {
                if (rads[i].Checked)
                    return items[i];
            }
            return default(T);
        }

        public bool SelectionMade()
        {
            for (int i = 0; i < rads.Count; i++)
            {
                if (rads[i].Checked)
                    return true;
            }
            return false;
        }
    }
}
