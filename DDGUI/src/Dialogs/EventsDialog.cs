/*
 * Hosts an EventsTab in a dialog with Help, Ok and Cancel buttons, and turns each button and the
 * window close into a matching EventsTab call: Ok applies changes, Cancel cancels, and the Closing
 * handler calls Destroy. The tab is initialized in the constructor before the captions are read
 * from the wrapper's translations, because the title uses the tab's control name. Help can come
 * from the Help button, from the caption help button, or as a WM_HELP message, which WndProc
 * throttles so a burst of messages opens help once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;

namespace DD.GUI.Dialogs
{
    [ComVisible(false)]
    public class EventsDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private EventsTab eventsTab;
        private AxXtremeSuiteControls.AxPushButton buttonHelp;
        private AxXtremeSuiteControls.AxPushButton buttonOk;
        private AxXtremeSuiteControls.AxPushButton buttonCancel;

        private DateTime _timeCalled = DateTime.Now;

        /// <summary>
        /// Available Events Dialog = Used to display list of available events for each control, and to map a 
        /// selected event to bind in the app and to an ASP.NET function to call at runtime
        /// 
        /// </summary>
        /// <param name="oblectModelWrapper"></param> Wrapper that connect Odm model, Opd model ... to the command bar
        /// <param name="propertyName"></param>       DeclarativeUIModel -> Property Name of the event to bind ($myControlName_onEvent)
        /// <param name="accessPath"></param>         Path of the relevant control in the wrapper
        /// <param name="controlPropertyName"></param>DeclarativeUIModel -> Alias = Alias of the control to bind
        /// 
        public EventsDialog(COblectModelWrapper oblectModelWrapper, List<string> accessPath, string propertyName,
            string controlPropertyName)
        {
            InitializeComponent();

            // If Initialize fails, the error is only shown in a message box. The dialog is still
            // built and its captions are still set below.
            try
            {
                eventsTab.Initialize(oblectModelWrapper, accessPath, propertyName, controlPropertyName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            // The caption key contains the lowercased property name, so a property name "OnClick"
            // looks up EVENTS_CONFIG_DIALOG_onclick_caption. The translated string's parameter is
            // then filled with the tab's control name.
            Text = oblectModelWrapper.Translations.GetString("EVENTS_CONFIG_DIALOG_" + propertyName.ToLower() + "_caption").GetParametrizedString(eventsTab.ControlName);
            buttonOk.Caption = oblectModelWrapper.Translations.GetString("EVENTS_CONFIG_DIALOG_OK_BUTTON");
            buttonCancel.Caption = oblectModelWrapper.Translations.GetString("EVENTS_CONFIG_DIALOG_CANCEL_BUTTON");
            buttonHelp.Caption = oblectModelWrapper.Translations.GetString("EVENTS_CONFIG_DIALOG_HELP_BUTTON");
        }

        public override sealed string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            eventsTab.ApplyChanges();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            eventsTab.Cancel();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void EventsDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            eventsTab.HelpButtonUsed = true;
        }

        /// <summary>
        /// Close() in the Ok and Cancel handlers also raises Closing, so Destroy runs after
        /// ApplyChanges or Cancel, as well as when the window is closed directly.
        /// </summary>
        private void EventsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            eventsTab.Destroy();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            eventsTab.OpenHelp();
        }

        /// <summary>
        /// The body is empty so the base class does not raise HelpRequested. Help is handled in
        /// WndProc and by the Help button instead.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
        }

        /// <summary>
        /// KeyPreview is on, so this method sees keys before the child controls do. Only keys
        /// pressed with Alt, Ctrl or Shift reach the base handler, so plain keys never raise
        /// KeyDown on the form. Escape goes through the same path as the Cancel button.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Alt || e.Control || e.Shift)
            {
                base.OnKeyDown(e);
                return;
            }

            if (e.KeyCode == Keys.Escape)
            {
                buttonCancel_Click(buttonCancel, new EventArgs());
            }

            else
            {
                e.SuppressKeyPress = false;
            }
        }

        /// <summary>
        /// We don't want the Help Dialog to be called 5 times. We listen to WM_HELP and filter
        /// the calls to prevent this. 
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == ID.WM_HELP)
            {
                DateTime now = DateTime.Now;
                TimeSpan span = now - _timeCalled;
                _timeCalled = now;
                // Ticks are 100-nanosecond units, so 200000 ticks is 20 ms. A WM_HELP that arrives
                // within 20 ms of the previous one is dropped. Because _timeCalled is updated in
                // both branches, a quick burst opens help at most once.
                if (span.Ticks < 200000L)
                {
                    // one click should be enough
                    return;
                }
                else
                {
                    eventsTab.OpenHelp();
                    eventsTab.HelpButtonUsed = false;
                    return;
                }
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsDialog));
            this.eventsTab = new EventsTab();
            this.buttonHelp = new AxXtremeSuiteControls.AxPushButton();
            this.buttonOk = new AxXtremeSuiteControls.AxPushButton();
            this.buttonCancel = new AxXtremeSuiteControls.AxPushButton();
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            this.SuspendLayout();
            // 
            // eventsTab
            // 
            this.eventsTab.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.eventsTab.Location = new System.Drawing.Point(0, 0);
            this.eventsTab.Margin = new Padding(0);
            this.eventsTab.Name = "eventsTab";
            this.eventsTab.Size = new System.Drawing.Size(660, 388);
            this.eventsTab.TabIndex = 0;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonHelp.Location = new System.Drawing.Point(4, 393);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.OcxState = ((AxHost.State)(resources.GetObject("buttonHelp.OcxState")));
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.ClickEvent += new EventHandler(this.buttonHelp_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOk.Location = new System.Drawing.Point(511, 393);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.OcxState = ((AxHost.State)(resources.GetObject("buttonOk.OcxState")));
            this.buttonOk.Size = new System.Drawing.Size(70, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.ClickEvent += new EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Location = new System.Drawing.Point(586, 393);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.OcxState = ((AxHost.State)(resources.GetObject("buttonCancel.OcxState")));
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.ClickEvent += new EventHandler(this.buttonCancel_Click);
            // 
            // EventsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 425);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.eventsTab);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 300);
            this.Name = "EventsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Events Config Dialog";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.EventsDialog_HelpButtonClicked);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EventsDialog_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.buttonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
