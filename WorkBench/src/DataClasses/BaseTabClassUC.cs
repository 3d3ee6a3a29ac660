/*
 * Lets a configurator tab hand its actions to a host through events: jump to a page and select an
 * element, update a browser element's wiring, image or text by ID, enable Apply, and pause or
 * resume comms. Each raise method copies the event into a local before the null check, so a
 * handler removed between check and call cannot cause a null invoke. ValueChanged joins the two
 * flags so only the first edit after loading enables Apply.
 */
using Define.Utilities;

using System;

namespace WorkBench.DataClasses {
    public class BaseTabClassUC : UI.Configurator.ContentUC {
        /// <summary>
        /// Set by the first change after loading; while it stays true, ValueChanged raises
        /// EnableApply no more.
        /// </summary>
        public bool currentUIaltered = false;
        public event EventHandler<EventArgs<string, string>> GoToPageScrollToDivAndSelectEvent;
        public event EventHandler<EventArgs<string, string>> BrowserUpdateWiringEvent;
        public event EventHandler<EventArgs<string, string>> BrowserUpdateImageEvent;
        public event EventHandler<EventArgs<string, string>> BrowserSetIDsTextContentEvent;
        /// <summary>
        /// Starts true, so ValueChanged ignores every change until isLoading is set false, which
        /// keeps control population from counting as an edit.
        /// </summary>
        protected bool _isLoading = true;

        protected bool isLoading {
            get { return _isLoading; }
            set { _isLoading = value; }
        }

        public event EventHandler EnableApply;

        public void GoToPageScrollToDivAndSelect(string divID, string page) {
            EventHandler<EventArgs<string, string>> handle2 = GoToPageScrollToDivAndSelectEvent;
            if(handle2 != null) {
                handle2.Invoke(this, new EventArgs<string, string>(divID, page));
            }
        }

        protected void BrowserUpdateWiring(string divID, string wiringImage) {
            EventHandler<EventArgs<string, string>> handle2 = BrowserUpdateWiringEvent;
            if(handle2 != null) {
                handle2.Invoke(this, new EventArgs<string, string>(divID, wiringImage));
            }
        }

        protected void BrowserUpdateImage(string divId, string image) {
            EventHandler<EventArgs<string, string>> handle2 = BrowserUpdateImageEvent;
            if(handle2 != null) {
                handle2.Invoke(this, new EventArgs<string, string>(divId, image));
            }
        }

        protected void BrowserSetIDsTextContent(string divID, string textContent) {
            EventHandler<EventArgs<string, string>> handle2 = BrowserSetIDsTextContentEvent;
            if (handle2 != null) {
                handle2.Invoke(this, new EventArgs<string, string>(divID, textContent));
            }
        }

        protected virtual void ForceEnableApply() {
            EventHandler handle = EnableApply;
            if(handle != null) {
                handle.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// With isLoading false and currentUIaltered false, the flag becomes true and EnableApply
        /// fires once; a second change does nothing.
        /// </summary>
        protected virtual void ValueChanged() {
            if(!isLoading && !currentUIaltered ) {
                currentUIaltered = true;
                ForceEnableApply();
            }
        }

        public event EventHandler<EventArgs<bool>> ToggleComms;

        /// <summary>
        /// true resumes and false pauses; both raise ToggleComms with that same bool, so handlers
        /// receive the requested state.
        /// </summary>
        protected virtual void ToggleCommsToState(bool state) {
            if(state) {
                ResumeComms();
            } else {
                PauseComms();
            }
        }

        protected virtual void PauseComms() {
            EventHandler<EventArgs<bool>> handle = ToggleComms;
            if(handle != null) {
                handle.Invoke(this, new EventArgs<bool>(false));
            }
        }

        protected virtual void ResumeComms() {
            EventHandler<EventArgs<bool>> handle = ToggleComms;
            if(handle != null) {
                handle.Invoke(this, new EventArgs<bool>(true));
            }
        }
    }

}
