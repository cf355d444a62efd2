/*
 * Provides a base window whose top tool strip holds a close button, a hidden progress bar and a
 * hidden status label. Derived forms report work through Status or StatusMarquee. The first report
 * shows the bar, blocks closing and freezes the form. Reaching the maximum, or switching the
 * marquee off, releases both and starts a timer that hides the bar. Freezing records each
 * control's Enabled and Focused state in _PrevStates, disables those controls, and unfreezing
 * restores them and clears the record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dalviLio.Gui.Shared
{
    public class BaseForm : Form
    {
        private IContainer components;
        public ToolStrip baseToolStrip;
        private ToolStripButton btnZavri;
        private ToolStripProgressBar progressBar;
        public ToolStripLabel LBstatus;
        private Timer _Timer;
        /// <summary>
        /// Guards FreezeForm so a repeated set with the same value does nothing; otherwise a second
        /// freeze would record already-disabled states and unfreezing would leave everything
        /// disabled.
        /// </summary>
        private bool _Freezed;
        private bool _preventClosing;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region " Kód vygenerovaný Návrhářem Windows Form "

        private void InitializeComponent()
        {
            baseToolStrip = new ToolStrip();
            btnZavri = new ToolStripButton();
            progressBar = new ToolStripProgressBar();
            LBstatus = new ToolStripLabel();
            baseToolStrip.SuspendLayout();
            SuspendLayout();
            baseToolStrip.Items.AddRange(new ToolStripItem[] { btnZavri, progressBar, LBstatus });
            baseToolStrip.Location = new System.Drawing.Point(0, 0);
            baseToolStrip.Name = "baseToolStrip";
            baseToolStrip.Size = new System.Drawing.Size(784, 25);
            baseToolStrip.TabIndex = 101;
            baseToolStrip.TabStop = true;
            baseToolStrip.Text = "toolStrip1";
            btnZavri.Alignment = ToolStripItemAlignment.Right;
            btnZavri.Image = Properties.Resources.imgKonec;
            btnZavri.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnZavri.Name = "btnZavri";
            btnZavri.Size = new System.Drawing.Size(53, 22);
            btnZavri.Text = "Zavři";
            btnZavri.Click += btnZavri_Click;
            progressBar.Alignment = ToolStripItemAlignment.Right;
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(100, 22);
            progressBar.Visible = false;
            LBstatus.Alignment = ToolStripItemAlignment.Right;
            LBstatus.Name = "LBstatus";
            LBstatus.Size = new System.Drawing.Size(0, 22);
            LBstatus.Visible = false;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(784, 562);
            Controls.Add(baseToolStrip);
            Name = "BaseForm";
            ShowIcon = false;
            FormClosing += BaseForm_FormClosing;
            baseToolStrip.ResumeLayout(false);
            baseToolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Maps each frozen control to the Enabled (First) and Focused (Second) values it had just
        /// before freezing; the tool strip and its descendants are never keys.
        /// </summary>
        private Dictionary<Control, Internal.Tuple<bool, bool>> _PrevStates = new Dictionary<Control, Internal.Tuple<bool, bool>>();

        #endregion
        public BaseForm()
        {
            InitializeComponent();
            baseToolStrip.Renderer = new NorvatecToolStripRenderer();
            _Timer = new Timer();
            // The bar stays visible for this 500 ms after work finishes; timer_Tick then hides it.
            _Timer.Interval = 500;
            _Timer.Tick += timer_Tick;
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool PreventClosing
        {
            get { return _preventClosing; }
            set
            {
                _preventClosing = value;
                // Disabling the button is only visual; BaseForm_FormClosing is what actually
                // cancels a close.
                btnZavri.Enabled = !_preventClosing;
            }
        }

        public bool FreezeForm
        {
            set
            {
                if (_Freezed != value)
                {
                    _Freezed = value;
                    if (value)
                    {
                        // A fresh dictionary keeps _FindControls' Add from throwing on keys left
                        // from an earlier freeze.
                        _PrevStates = new Dictionary<Control, Internal.Tuple<bool, bool>>();
                        // Under Mono an open modal dialog disables its owner (and an MDI parent),
                        // and every child of a disabled control reads Enabled == false. The form
                        // and its parents are enabled from the top while the states are read.
                        List<Control> chain = new List<Control>();
                        // Builds the chain outermost first, e.g. [MDI parent, this form], so each
                        // container is enabled before its children are read.
                        for (Control c = this; c != null; c = c.Parent)
                            chain.Insert(0, c);
                        List<bool> enabled = new List<bool>();
                        foreach (Control c in chain)
                        {
                            enabled.Add(c.Enabled);
                            c.Enabled = true;
                        }
                        _FindControls(Controls);
                        // Puts back the chain's own states before anything is disabled; the form
                        // itself is never in _PrevStates, so it stays as it was.
                        for (int i = 0; i < chain.Count; i++)
                            chain[i].Enabled = enabled[i];
                        _DisableControls();
                    }
                    else
                    {
                        _EnableControls();
                    }
                }
            }
            get { return _Freezed; }
        }

        private void btnZavri_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // One-shot use: the timer hides the bar and stops until the next completion restarts
            // it.
            progressBar.Visible = false;
            _Timer.Stop();
        }

        private void BaseForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close while work runs is cancelled and the user is warned instead.
            if (PreventClosing)
            {
                e.Cancel = true;
                Warning("Okno nelze zavřít dokud neskončí probíhající operace.");
            }
        }

        public DialogResult Error(string message)
        {
            return MessageBox.Show(this, message, "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        public DialogResult Error(Exception ex)
        {
            return Error("Nastala chyba: " + Environment.NewLine + ex.Message);
        }
        public DialogResult Warning(string message)
        {
            return MessageBox.Show(this, message, "Upozornění", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        public DialogResult Question(string message)
        {
            return MessageBox.Show(this, message, "Otázka", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public int Status
        {
            get
            {
                // A hidden bar reads as 0, so after the timer fires Status is 0 even though Value
                // still holds the maximum.
                if (!progressBar.Visible)
                {
                    return 0;
                }
                return progressBar.Value;
            }
            set
            {
                // Invoke runs the body on the UI thread and waits, so worker threads may set
                // Status.
                Invoke((MethodInvoker)(() =>
                {
                    if (!progressBar.Visible)
                    {
                        // Only the first report of a run shows the bar and freezes; later reports
                        // just move the value.
                        PreventClosing = true;
                        FreezeForm = true;
                        progressBar.Visible = true;
                        progressBar.Style = ProgressBarStyle.Continuous;
                    }
                    // With the default Maximum of 100, setting 150 clamps to 100, unblocks
                    // closing, unfreezes and starts the hide timer.
                    if (value >= progressBar.Maximum)
                    {
                        _Timer.Start();
                        value = progressBar.Maximum;
                        PreventClosing = false;
                        FreezeForm = false;
                    }
                    progressBar.Value = value;
                }));
            }
        }

        public bool StatusMarquee
        {
            get { return progressBar.Style == ProgressBarStyle.Marquee; }
            set
            {
                Invoke((MethodInvoker) (() =>
                                            {
                                                // The marquee has no end value, so the caller must
                                                // set false to release the form.
                                                if (value)
                                                {
                                                    Cursor = Cursors.WaitCursor;
                                                    PreventClosing = true;
                                                    FreezeForm = true;
                                                    progressBar.Visible = true;
                                                    progressBar.Style = ProgressBarStyle.Marquee;
                                                }
                                                else
                                                {
                                                    // The bar is back to Continuous, so StatusMarquee
                                                    // reads false until the marquee starts again.
                                                    progressBar.Style = ProgressBarStyle.Continuous;
                                                    // As with Status, the bar lingers until the timer
                                                    // hides it.
                                                    _Timer.Start();
                                                    Cursor = Cursors.Default;
                                                    PreventClosing = false;
                                                    FreezeForm = false;
                                                }
                                            }));
            }
        }

        private void _FindControls(Control.ControlCollection controls)
        {
            foreach (Control ctrl in controls)
            {
                // The tool strip is neither recorded nor disabled, so its items keep working while
                // frozen; the progress bar item is selected in its place.
                if (ctrl != baseToolStrip)
                {
                    // Depth-first: a container is recorded before its children, and each control
                    // appears once, so Add cannot collide.
                    _PrevStates.Add(ctrl, new Internal.Tuple<bool, bool>(ctrl.Enabled, ctrl.Focused));
                    _FindControls(ctrl.Controls);
                }
                else
                {
                    progressBar.Select();
                }

            }
        }

        private void _DisableControls()
        {
            foreach (var ctrl in _PrevStates.Keys)
            {
                // Nested controls are keys too, so each is disabled directly rather than relying
                // on its parent.
                ctrl.Enabled = false;
            }
        }

        private void _EnableControls()
        {
            foreach (var ctrl in _PrevStates.Keys)
            {
                ctrl.Enabled = _PrevStates[ctrl].First;
                // The control that had focus before the freeze gets it back.
                if (_PrevStates[ctrl].Second)
                {
                    ctrl.Focus();
                }
            }
            // Cleared so the next freeze starts from an empty record.
            _PrevStates = new Dictionary<Control, Internal.Tuple<bool, bool>>();
        }
        internal class NorvatecToolStripRenderer : ToolStripProfessionalRenderer
        {
            public NorvatecToolStripRenderer()
            {

            }

            /// <summary>
            /// Left empty so no border is drawn around the tool strip.
            /// </summary>
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
            }

            protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
            {
                // When the strip has focus, a disabled item or strip gets no button background; in
                // every other case the default drawing runs.
                if (e.ToolStrip.Focused)
                {
                    if (!e.Item.Enabled || !e.ToolStrip.Enabled)
                    {
                        return;
                    }
                }
                base.OnRenderButtonBackground(e);
            }
        }
    }
}
