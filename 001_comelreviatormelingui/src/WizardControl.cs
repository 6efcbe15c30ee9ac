/*
 * Abstract base for wizard pages. Each page supplies initialize, isSelectionEnabled and
 * canProceed, and shares a layout engine, a background colour, an error handler and an optional
 * watermark image. On each paint it fills the page with the background and draws the watermark at
 * the bottom-right. On the first paint only, it focuses the first focusable control in tab order,
 * starting from the child of getMainControl whose TabIndex is 0.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui
{
	public abstract class WizardControl : UserControl
	{
		// FIELDS
		// 
		
		public FormLayoutEngine engine = new FormLayoutEngine();

		public bool painted = false;

		/// <summary>
		/// Pages also use this as the BackColor of their labels.
		/// </summary>
		public Color background = Color.FromArgb(222, 229, 237);

		/// <summary>
		/// The brush is built once from background, so assigning background later does not change
		/// the fill colour.
		/// </summary>
		public SolidBrush brush;
		
		public Image image;
		
		public ErrorHandlerImpl m_handler;

		private bool m_firstPaint = true;

		// FUNCTIONS
		// 

		public abstract void initialize();

		public abstract bool isSelectionEnabled();
		
		public abstract bool canProceed();

		public WizardControl() : base()
		{
			brush = new SolidBrush(background);
			image = null;
			m_handler = new ErrorHandlerImpl(this);
			// If loading the icon fails, image stays null. Paints then skip the fill and watermark
			// and only do the first-paint focus step.
			try
			{
                image = IconCache.getIcon(new IconInfo("wizardwatermark.gif"));
			}
			catch(System.Exception e)
			{}
			this.Paint += new PaintEventHandler(this.control_paint);
		}

		//
		// Event handlers
		//
		
		public virtual void control_paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			WizardControl parent = this;
			Graphics g = parent.CreateGraphics();
			int width, height, x, y;

			if(image != null)
			{
				// The Opaque style is turned off once; painted records that it was done.
				if(!painted)
				{
					parent.SetStyle(ControlStyles.Opaque, false);
					painted = true;
				}
				width = parent.Size.Width;
				height = parent.Size.Height;
				x = 0;
				y = 0;

				// Anchors the watermark at the bottom-right. For example, on a 500x350 page a
				// 164x314 image lands at (336,36). If the image is larger than the page, that
				// coordinate stays 0.
				if(width - image.Width > 0)
					x = width - image.Width;
				if(height - image.Height > 0)
					y = height - image.Height;

				g.FillRectangle(brush, 0, 0, width, height);
				g.DrawImage(image, new Point(x, y));
			}
			if(m_firstPaint)
			{
				try 
				{
					// focus the first control only on the first paint of this page
					m_firstPaint = false;

					// find the control with TabIndex 0
					Control ctl = null;
					// The start control is looked for among getMainControl's children, while the
					// walk below uses this page's tab order.
					for (int i=0; i<getMainControl().Controls.Count; i++)
					{
						Control testCtl = getMainControl().Controls[i];
						if (testCtl.TabIndex == 0)
						{
							ctl = testCtl;
							break;
						}
					}

					bool firstCall = true;
					for (; ctl!=null; ctl=parent.GetNextControl(ctl, true))
					{
						// stop when another control with TabIndex 0 is reached
						if (ctl.TabIndex == 0 && !firstCall)
							break;

						firstCall = false;

						// Labels and disabled or non-tab-stop controls are passed over; the first
						// remaining control gets focus.
						if (ctl.Enabled && ctl.CanFocus && !(ctl is Label) && ctl.TabStop)
						{
							ctl.Focus();
							break;
						}
					}
				}
				catch (System.Exception)
				{
				}
			}
		}

		//
		// Overrided member functions
		//

		public virtual Control getMainControl()
		{
		
			// By default the page itself holds the controls searched on first paint.
			return this;
		}
	}
}
