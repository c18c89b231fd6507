/*
 * A WinForms user control that shows seven flat icon buttons in one row on a gradient panel and
 * re-raises each button's Click as its own public event. InitializeComponent wires each button's
 * Click to a small forwarder (a private method or a lambda). The forwarder reads the matching
 * private delegate field and calls it only when that field is non-null, so clicks with no
 * subscribers do nothing. The public events share those same fields through custom add and remove
 * accessors, which replace the field with a compare-and-swap retry loop instead of a lock. The
 * constructor must run InitializeComponent before any click can arrive, but subscribers may attach
 * before or after that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace CyraNia.Win32.Controls
{    
    /// <summary>
    /// The buttons are 48x44 and placed 54 pixels apart at x = 5, 59, 113, 167, 221, 275 and 329,
    /// so the last one ends at 377 inside the 387-pixel-wide panel that fills the control.
    /// </summary>
    public class AnnotationsToolbar : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Each delegate has the same signature as EventHandler but is a distinct type, so a
        /// handler variable typed as one of them cannot be added to a different event without first
        /// being wrapped or converted.
        /// </summary>
        public delegate void AddEllipseButtonClickHandler(object sender, EventArgs e);
        public delegate void AddEmbeddedImageButtonClickHandler(object sender, EventArgs e);
        public delegate void AddHideButtonClickHandler(object sender, EventArgs e);
        public delegate void AddHighlightButtonClickHandler(object sender, EventArgs e);
        public delegate void AddNotesButtonClickHandler(object sender, EventArgs e);
        public delegate void AddStampButtonClickHandler(object sender, EventArgs e);
        public delegate void SaveAnnotationsButtonClickHandler(object sender, EventArgs e);

        #region Fields (16)

        private System.ComponentModel.IContainer components;
        private GradientPanel gradientPanel1;
        private System.Windows.Forms.Button saveAnnotationsButton;
        private System.Windows.Forms.Button addEmbeddedImageButton;

        private System.Windows.Forms.Button addEllipseButton;
        private System.Windows.Forms.Button addHighlightButton;

        private System.Windows.Forms.Button addHideButton;

        private System.Windows.Forms.Button addNotesButton;
        private System.Windows.Forms.Button addStampButton;
        /// <summary>
        /// These fields hold the subscriber lists for the public events; null means nobody is
        /// listening. The click forwarders read them, and the event accessors replace them whole
        /// with new combined delegates.
        /// </summary>
        private AddNotesButtonClickHandler addNotesButtonClick;
        private AddStampButtonClickHandler addStampButtonClick;
        private AddHighlightButtonClickHandler addHighlightButtonClick;
        private AddHideButtonClickHandler addHideButtonClick;
        private AddEllipseButtonClickHandler addEllipseButtonClick;
        private AddEmbeddedImageButtonClickHandler addEmbeddedImageButtonClick;
        private SaveAnnotationsButtonClickHandler saveAnnotationsButtonClick; 

        #endregion Fields

        /// <summary>
        /// All child buttons and their Click wiring exist once this returns, so events subscribed
        /// at any later point fire on the next click.
        /// </summary>
        public AnnotationsToolbar()
        {
            InitializeComponent();
        }

        #region Methods (13)

        // Protected Methods (1) 

        protected override void Dispose(bool disposing)
        {
            // The child container is released only on an explicit Dispose (disposing true), not on
            // the finalizer path, and only when one exists.
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        // Private Methods (1) 

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnnotationsToolbar));
            this.gradientPanel1 = new GradientPanel();
            this.saveAnnotationsButton = new System.Windows.Forms.Button();
            this.addEmbeddedImageButton = new System.Windows.Forms.Button();
            this.addEllipseButton = new System.Windows.Forms.Button();
            this.addHideButton = new System.Windows.Forms.Button();
            this.addHighlightButton = new System.Windows.Forms.Button();
            this.addStampButton = new System.Windows.Forms.Button();
            this.addNotesButton = new System.Windows.Forms.Button();
            this.gradientPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.gradientPanel1.Controls.Add(this.saveAnnotationsButton);
            this.gradientPanel1.Controls.Add(this.addEmbeddedImageButton);
            this.gradientPanel1.Controls.Add(this.addEllipseButton);
            this.gradientPanel1.Controls.Add(this.addHideButton);
            this.gradientPanel1.Controls.Add(this.addHighlightButton);
            this.gradientPanel1.Controls.Add(this.addStampButton);
            this.gradientPanel1.Controls.Add(this.addNotesButton);
            this.gradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPanel1.GradientEndColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(224)))), ((int)(((byte)(245)))));
            this.gradientPanel1.GradientStartColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(240)))), ((int)(((byte)(253)))));
            this.gradientPanel1.Image = null;
            this.gradientPanel1.ImageLocation = new System.Drawing.Point(4, 4);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel1.Size = new System.Drawing.Size(387, 55);
            this.gradientPanel1.TabIndex = 0;


            // 
            // saveAnnotationsButton
            // 
            this.saveAnnotationsButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveAnnotationsButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.saveAnnotationsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.saveAnnotationsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.saveAnnotationsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveAnnotationsButton.Image = ButtonImages.StrongDriveAnnotations;
            this.saveAnnotationsButton.Location = new System.Drawing.Point(329, 3);
            this.saveAnnotationsButton.Name = "saveAnnotationsButton";
            this.saveAnnotationsButton.Size = new System.Drawing.Size(48, 44);
            this.saveAnnotationsButton.TabIndex = 6;
            this.saveAnnotationsButton.UseVisualStyleBackColor = true;
            this.saveAnnotationsButton.Click += OnSaveAnnotationsButtonClick;
            // 
            // addEmbeddedImageButton
            // 
            this.addEmbeddedImageButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addEmbeddedImageButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.addEmbeddedImageButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.addEmbeddedImageButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.addEmbeddedImageButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addEmbeddedImageButton.Image = ButtonImages.NiceFlag;
            this.addEmbeddedImageButton.Location = new System.Drawing.Point(275, 3);
            this.addEmbeddedImageButton.Name = "addEmbeddedImageButton";
            this.addEmbeddedImageButton.Size = new System.Drawing.Size(48, 44);
            this.addEmbeddedImageButton.TabIndex = 5;
            this.addEmbeddedImageButton.UseVisualStyleBackColor = true;
            this.addEmbeddedImageButton.Click += new EventHandler((sender, e) => { if (this.addEmbeddedImageButtonClick != null) this.addEmbeddedImageButtonClick(sender, e); });
            // 
            // addEllipseButton
            // 
            this.addEllipseButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addEllipseButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.addEllipseButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.addEllipseButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.addEllipseButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addEllipseButton.Image = ButtonImages.StrongEllipse;
            this.addEllipseButton.Location = new System.Drawing.Point(221, 3);
            this.addEllipseButton.Name = "addEllipseButton";
            this.addEllipseButton.Size = new System.Drawing.Size(48, 44);
            this.addEllipseButton.TabIndex = 4;
            this.addEllipseButton.UseVisualStyleBackColor = true;
            this.addEllipseButton.Click += new EventHandler((sender, e) => { if (this.addEllipseButtonClick != null) this.addEllipseButtonClick(sender, e); });
            // 
            // addHideButton
            // 
            this.addHideButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addHideButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.addHideButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.addHideButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.addHideButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addHideButton.Image = ButtonImages.StrongHide;
            this.addHideButton.Location = new System.Drawing.Point(167, 3);
            this.addHideButton.Name = "addHideButton";
            this.addHideButton.Size = new System.Drawing.Size(48, 44);
            this.addHideButton.TabIndex = 3;
            this.addHideButton.UseVisualStyleBackColor = true;
            this.addHideButton.Click += new EventHandler(addHideButton_Click);
            // 
            // addHighlightButton
            // 
            this.addHighlightButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addHighlightButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.addHighlightButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.addHighlightButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.addHighlightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addHighlightButton.Image = ButtonImages.StrongHighlight;
            this.addHighlightButton.Location = new System.Drawing.Point(113, 3);
            this.addHighlightButton.Name = "addHighlightButton";
            this.addHighlightButton.Size = new System.Drawing.Size(48, 44);
            this.addHighlightButton.TabIndex = 2;
            this.addHighlightButton.UseVisualStyleBackColor = true;
            this.addHighlightButton.Click += new EventHandler((sender, e) => { if (this.addHighlightButtonClick != null) this.addHighlightButtonClick(sender, e); });
            // 
            // addStampButton
            // 
            this.addStampButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addStampButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.addStampButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.addStampButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.addStampButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addStampButton.Image = ButtonImages.StrongStamp;
            this.addStampButton.Location = new System.Drawing.Point(59, 3);
            this.addStampButton.Name = "addStampButton";
            this.addStampButton.Size = new System.Drawing.Size(48, 44);
            this.addStampButton.TabIndex = 1;
            this.addStampButton.UseVisualStyleBackColor = true;
            this.addStampButton.Click += new EventHandler(addStampButton_Click);
            // 
            // addNotesButton
            // 
            this.addNotesButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addNotesButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(105)))), ((int)(((byte)(144)))), ((int)(((byte)(255)))));
            this.addNotesButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(105)), ((int)(144)), ((int)(210)));
            this.addNotesButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(174)))), ((int)(((byte)(203)))), ((int)(((byte)(239)))));
            this.addNotesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.addNotesButton.Image = ((System.Drawing.Image)(resources.GetObject("addNotesButton.Image")));
            this.addNotesButton.Location = new System.Drawing.Point(5, 3);
            this.addNotesButton.Name = "addNotesButton";
            this.addNotesButton.Size = new System.Drawing.Size(48, 44);
            this.addNotesButton.TabIndex = 0;
            this.addNotesButton.UseVisualStyleBackColor = true;
            this.addNotesButton.Click += new EventHandler(addNotesButton_Click);
            // 
            // AnnotationsToolbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gradientPanel1);
            this.Name = "AnnotationsToolbar";
            this.Size = new System.Drawing.Size(387, 55);
            this.gradientPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        // Event Methods (4) 

        private void addNotesButton_Click(object sender, EventArgs e)
        {
            // The sender passed on is the inner Button that was clicked, not this toolbar, so
            // subscribers that inspect sender see the button.
            if (this.addNotesButtonClick != null) this.addNotesButtonClick(sender, e);
        }

        private void addStampButton_Click(object sender, EventArgs e)
        {
            // Same forwarding as the notes button: the call is skipped when the stamp field is
            // null, and the stamp button is passed on as sender.
            if (this.addStampButtonClick != null) this.addStampButtonClick(sender, e);
        }

        private void addHideButton_Click(object sender, EventArgs e)
        {
            // Forwards a hide-button click only when at least one handler is attached.
            if (this.addHideButtonClick != null) this.addHideButtonClick(sender, e);
        }

        private void OnSaveAnnotationsButtonClick(object sender, EventArgs e)
        {
            // The save button is the only one whose forwarder follows the On-prefix naming; it
            // behaves the same as the others.
            if (this.saveAnnotationsButtonClick != null) this.saveAnnotationsButtonClick(sender, e);
        }

        // Public Events (7) 

        public event AddEllipseButtonClickHandler AddEllipseButtonClick
        {
            // Adds a subscriber without a lock. The loop reads the field, builds a combined
            // delegate, and commits it only if no other thread changed the field in between.
            add
            {
                AddEllipseButtonClickHandler handler;
                AddEllipseButtonClickHandler oldHandler;
                handler = this.addEllipseButtonClick;
                do
                {
                    oldHandler = handler;
                    // Delegate.Combine builds a new delegate and leaves oldHandler unchanged; when
                    // oldHandler is null it returns value itself.
                    AddEllipseButtonClickHandler newHandler = (AddEllipseButtonClickHandler)Delegate.Combine(oldHandler, value);
                    // CompareExchange stores newHandler only if the field still equals oldHandler,
                    // and it always returns what it found. For example, if another thread has
                    // added B since A was read, the call returns A+B, which differs from A, so the
                    // loop retries and combines from A+B.
                    handler = Interlocked.CompareExchange(ref this.addEllipseButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            // Delegate.Remove drops the last occurrence of value's invocation list. If value is
            // not subscribed, the same delegate comes back and the swap simply stores it again.
            // Removing the only subscriber yields null, which makes the forwarder skip the call.
            remove
            {
                AddEllipseButtonClickHandler handler;
                AddEllipseButtonClickHandler oldHandler;
                handler = this.addEllipseButtonClick;
                do
                {
                    oldHandler = handler;
                    AddEllipseButtonClickHandler newHandler = (AddEllipseButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addEllipseButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Same retry pattern as the ellipse event, applied to the embedded-image field that the
        /// lambda wired in InitializeComponent reads.
        /// </summary>
        public event AddEmbeddedImageButtonClickHandler AddEmbeddedImageButtonClick
        {
            add
            {
                AddEmbeddedImageButtonClickHandler handler;
                AddEmbeddedImageButtonClickHandler oldHandler;
                handler = this.addEmbeddedImageButtonClick;
                do
                {
                    oldHandler = handler;
                    AddEmbeddedImageButtonClickHandler newHandler = (AddEmbeddedImageButtonClickHandler)Delegate.Combine(oldHandler, value);
                    // The loop ends only when the swap saw the exact delegate this pass started
                    // from.
                    handler = Interlocked.CompareExchange(ref this.addEmbeddedImageButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            remove
            {
                AddEmbeddedImageButtonClickHandler handler;
                AddEmbeddedImageButtonClickHandler oldHandler;
                handler = this.addEmbeddedImageButtonClick;
                do
                {
                    oldHandler = handler;
                    AddEmbeddedImageButtonClickHandler newHandler = (AddEmbeddedImageButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addEmbeddedImageButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Backs the hide button; its forwarder is the named method addHideButton_Click rather than
        /// a lambda.
        /// </summary>
        public event AddHideButtonClickHandler AddHideButtonClick
        {
            add
            {
                AddHideButtonClickHandler handler;
                AddHideButtonClickHandler oldHandler;
                handler = this.addHideButtonClick;
                do
                {
                    oldHandler = handler;
                    AddHideButtonClickHandler newHandler = (AddHideButtonClickHandler)Delegate.Combine(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addHideButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            // Subscribing the same handler twice means it runs twice per click, and each removal
            // takes out only one copy.
            remove
            {
                AddHideButtonClickHandler handler;
                AddHideButtonClickHandler oldHandler;
                handler = this.addHideButtonClick;
                do
                {
                    oldHandler = handler;
                    AddHideButtonClickHandler newHandler = (AddHideButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addHideButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Backs the highlight button, whose Click is wired through a lambda in
        /// InitializeComponent.
        /// </summary>
        public event AddHighlightButtonClickHandler AddHighlightButtonClick
        {
            add
            {
                AddHighlightButtonClickHandler handler;
                AddHighlightButtonClickHandler oldHandler;
                handler = this.addHighlightButtonClick;
                do
                {
                    oldHandler = handler;
                    AddHighlightButtonClickHandler newHandler = (AddHighlightButtonClickHandler)Delegate.Combine(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addHighlightButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            remove
            {
                AddHighlightButtonClickHandler handler;
                AddHighlightButtonClickHandler oldHandler;
                handler = this.addHighlightButtonClick;
                do
                {
                    oldHandler = handler;
                    AddHighlightButtonClickHandler newHandler = (AddHighlightButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addHighlightButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Backs the notes button, whose icon is the only one loaded from the control's resource
        /// file rather than from ButtonImages.
        /// </summary>
        public event AddNotesButtonClickHandler AddNotesButtonClick
        {
            add
            {
                AddNotesButtonClickHandler handler;
                AddNotesButtonClickHandler oldHandler;
                handler = this.addNotesButtonClick;
                do
                {
                    oldHandler = handler;
                    AddNotesButtonClickHandler newHandler = (AddNotesButtonClickHandler)Delegate.Combine(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addNotesButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            remove
            {
                AddNotesButtonClickHandler handler;
                AddNotesButtonClickHandler oldHandler;
                handler = this.addNotesButtonClick;
                do
                {
                    oldHandler = handler;
                    AddNotesButtonClickHandler newHandler = (AddNotesButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addNotesButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Backs the stamp button; the accessors follow the same read, combine and compare-and-swap
        /// steps as the other events.
        /// </summary>
        public event AddStampButtonClickHandler AddStampButtonClick
        {
            add
            {
                AddStampButtonClickHandler handler;
                AddStampButtonClickHandler oldHandler;
                handler = this.addStampButtonClick;
                do
                {
                    oldHandler = handler;
                    AddStampButtonClickHandler newHandler = (AddStampButtonClickHandler)Delegate.Combine(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addStampButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            remove
            {
                AddStampButtonClickHandler handler;
                AddStampButtonClickHandler oldHandler;
                handler = this.addStampButtonClick;
                do
                {
                    oldHandler = handler;
                    AddStampButtonClickHandler newHandler = (AddStampButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.addStampButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }

        /// <summary>
        /// Backs the save button on the far right of the row.
        /// </summary>
        public event SaveAnnotationsButtonClickHandler SaveAnnotationsButtonClick
        {
            add
            {
                SaveAnnotationsButtonClickHandler handler;
                SaveAnnotationsButtonClickHandler oldHandler;
                handler = this.saveAnnotationsButtonClick;
                do
                {
                    oldHandler = handler;
                    SaveAnnotationsButtonClickHandler newHandler = (SaveAnnotationsButtonClickHandler)Delegate.Combine(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.saveAnnotationsButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
            // A value of null for the handler is passed through Delegate.Remove, which returns the
            // current delegate unchanged.
            remove
            {
                SaveAnnotationsButtonClickHandler handler;
                SaveAnnotationsButtonClickHandler oldHandler;
                handler = this.saveAnnotationsButtonClick;
                do
                {
                    oldHandler = handler;
                    SaveAnnotationsButtonClickHandler newHandler = (SaveAnnotationsButtonClickHandler)Delegate.Remove(oldHandler, value);
                    handler = Interlocked.CompareExchange(ref this.saveAnnotationsButtonClick, newHandler, oldHandler);
                } while (handler != oldHandler);
            }
        }
        #endregion Methods
    }
}
