/*
 * Shows a GantryResultModel one page at a time: a table of hits, first/back/next/last buttons that
 * ask the model for another page, a label with begin, end and total counts, and the query text. A
 * ResultsSearchListener on the model drives it: searchFired shows a progress bar and loops until
 * populate clears the shared m_timerRunning flag and fills the table, moving to the UI thread when
 * needed. applyLayout picks one of three layouts: progress, empty query, or full navigation bar.
 */
using System;
using System.Windows.Forms;
using com.elrevia.gantry.gui.model;
using com.elrevia.tormelin.gui;

namespace com.elrevia.gantry.gui
{
	public class ResultsPane : FormLayoutControl
	{
		public class ResultsTable : Table
		{
			internal ResultsPane m_owner;
			
			public override void  startSelection()
			{
			}

			public override void  gatherSelection(Object o)
			{
			}

			public override void  endSelection()
			{
			}
			
			public ResultsTable(ResultsPane enclosing_instance)
			{
				InitBlock(enclosing_instance);
			}

			private void  InitBlock(ResultsPane enclosing_instance)
			{
				this.m_owner = enclosing_instance;
			}
		}

		/// <summary>
		/// Keeps the full text in m_text and shows a copy cut to fit its width, recomputed from the
		/// full text on every resize.
		/// </summary>
		private class SizableLabel : Label
		{

            private String m_text;

            internal ResultsPane m_owner;
			
			public SizableLabel(ResultsPane enclosing_instance)
			{
				this.m_owner = enclosing_instance;
				this.m_text = "";
				this.Resize += new System.EventHandler(this.lblResized);
			}
			
			/// <summary>
			/// The getter returns the shortened text actually shown, not the full text last set.
			/// </summary>
			public override System.String Text
			{
				get
				{
					return base.Text;
				}
				set
				{
					m_text = value;
					base.Text = resizeText(m_text);
				}
			}
			
			private System.String resizeText(System.String text)
			{
				int labelWidth = this.Size.Width;
				System.Drawing.Graphics g = null;
				try
				{
					g = this.CreateGraphics();
					System.Drawing.Font font = this.Font;
					System.String value;
					int width = 0;
					// Tries prefixes from longest to empty, adding "..." to any cut one, and
					// returns the first narrower than the label; if "abcdef" measures 60 px in a
					// 50 px label, "abcde..." is tried next. If even "..." fails, or measuring
					// throws, the full text is returned.
					for (int len = text.Length; len >= 0; len--)
					{
						value = text.Substring(0, len);
						if (value.Length < text.Length)
							value = new System.Text.StringBuilder(value).Append(ELLIPSES).ToString();
						width = (int) g.MeasureString(value, font).Width;
						if (width < labelWidth)
							return value;
					}
				}
				catch (System.Exception e)
				{
				}
				finally
				{
					if (g != null)
						g.Dispose();
				}
				return text;
			}
			
			private void  lblResized(System.Object sender, System.EventArgs e)
			{
				Text = m_text;
			}
		}

        private class SizableButton : Button, SizableComponent
		{

            internal ResultsPane m_owner;

			public virtual System.Drawing.Size getPreferredSize()
			{
				return this.Size;
			}
			
			public SizableButton(ResultsPane enclosing_instance)
			{
				this.m_owner = enclosing_instance;
			}
		}

        public class ResultsSearchListener : SearchListener
		{
			internal ResultsPane m_owner;
			
			/// <summary>
			/// Blocks in startProgress until m_timerRunning goes false; the DoEvents calls here and
			/// in updateProgress keep the window painting and let a queued populate run meanwhile.
			/// </summary>
			public virtual void  searchFired()
			{
				m_owner.m_table.fireStructureChanged();
				System.Windows.Forms.Application.DoEvents();
				m_owner.startProgress();
			}

			/// <summary>
			/// Stops the progress loop first, then refreshes directly on the UI thread, or from
			/// another thread queues a PopulateRunnable through BeginInvoke so controls are touched
			/// only on their own thread.
			/// </summary>
			public virtual void  populate()
			{
				m_owner.stopProgress();
				if (m_owner.InvokeRequired)
				{
					System.Collections.IList l = new System.Collections.ArrayList();
					l.Add(new PopulateRunnable(this));                   
					m_owner.BeginInvoke(new ResultsPane.RunnableDelegate(doRunAsync), new System.Object[] { new System.Collections.ArrayList(l).ToArray()[0] });					
				}
				else
				{
					m_owner.populateResults();
					System.Windows.Forms.Application.DoEvents();
				}
			}

            public class PopulateRunnable : java.lang.Runnable
			{
				internal ResultsPane.ResultsSearchListener m_listener;
				
				public virtual void  run()
				{
					m_listener.m_owner.populateResults();
				}
				
				public PopulateRunnable(ResultsPane.ResultsSearchListener enclosing_instance)
				{
					this.m_listener = enclosing_instance;
				}
			}
			
			public ResultsSearchListener(ResultsPane enclosing_instance)
			{
				this.m_owner = enclosing_instance;
			}
		}
		private const System.String EMPTY = "";
		private const System.String ELLIPSES = "...";
		private const System.String ONE_SPACE = " ";

		private Table m_table;
		private GantryResultModel m_model;
		private Button m_next, m_back, m_first, m_last;
		private Label m_showingLbl;
		private Label m_queryLbl;
		private ToolTip m_tip;
		private ProgressBar m_progressBar;
		/// <summary>
		/// Starts true and is set back to true after each progress loop, so the next search loops
		/// again; if populate comes before startProgress, the loop exits at once.
		/// </summary>
		private bool m_timerRunning = true;
		private System.Object m_sync = new System.Object();
        
		/// <summary>
		/// Controls must exist before setModel hands the model to m_table, and m_model must be set
		/// before applyLayout reads its search string.
		/// </summary>
		public ResultsPane()
		{
			InitializeComponent();
			setModel(new GantryResultModel());
			applyLayout(false);
			TabOrder.setTabOrder("m_first, m_back, m_next, m_last, m_table", this);
		}      

		public virtual void  setModel(GantryResultModel model)
		{
			if (model != null)
			{
				m_model = model;
				m_model.addSearchListener(new ResultsPane.ResultsSearchListener(this));
				m_table.setModel(m_model);
				m_table.fireStructureChanged();
			}
		}
      
		private void  populateResults()
		{
			m_table.fireStructureChanged();
			m_table.makeRowVisible(0, true);

			// Fills the pattern's arguments 0, 1 and 2 with the page's first hit number, last hit
			// number and total hits.
			m_showingLbl.Text = java.text.MessageFormat.format(Res.getActionInfo(ResIDs.GANTRY_RESULTS_PANE_SHOWING_LBL_ACTION).getText(), new System.Object[]{new java.lang.Integer(m_model.getShowingBeginVal()), new java.lang.Integer(m_model.getShowingEndVal()), new java.lang.Integer(m_model.getTotalHits()) });

			String theString = m_model.getSearchString();
			// Both labels share one tooltip, the showing text plus a space plus the query, so a
			// query cut short by SizableLabel can still be read.
			String theTipString = new System.Text.StringBuilder().Append(m_showingLbl.Text).Append(" ").Append(theString).ToString();
			m_tip.SetToolTip(m_showingLbl, theTipString);
			m_tip.SetToolTip(m_queryLbl, theTipString);
			m_queryLbl.Text = theString;
			// Forward buttons follow canSearchForward and backward ones canSearchPrevious; all
			// four start disabled.
			m_next.Enabled = m_model.canSearchForward();
			m_last.Enabled = m_model.canSearchForward();
			m_back.Enabled = m_model.canSearchPrevious();
			m_first.Enabled = m_model.canSearchPrevious();
			m_progressBar.Value = 0;

			applyLayout(false);
		}
      
		public virtual GantryResultModel getModel()
		{
			return m_model;
		}
      
		public virtual GantryResultListener getResultListener()
		{
			return m_model;
		}
      
		public virtual void  setContextMenu(ContextMenu menu)
		{
			m_table.ContextMenu = menu;
		}
      
		public virtual ContextMenu getContextMenu()
		{
			return m_table.ContextMenu;
		}
      
		public virtual void  addDoubleClickHandler(System.EventHandler @event)
		{
			m_table.addGridViewDoubleClickHandler(@event);
		}
      
		public virtual SearchResult getSelectedResult()
		{
			int row = m_table.getSelectedRow();
			if (row >= 0)
				return m_model.getResultAt(row);
			else
				return null;
		}

		public delegate void RunnableDelegate(java.lang.Runnable r);

        /// <summary>
        /// Runs on the thread that called searchFired, stepping the bar until stopProgress clears
        /// the flag.
        /// </summary>
        private void startProgress()
		{
			applyLayout(true);
			m_progressBar.Minimum = 0;
			m_progressBar.Maximum = 25;
			m_progressBar.Value = 0;
			while (m_timerRunning)
			{
				updateProgress();
			}
			m_timerRunning = true;
		}
      
		private void  updateProgress()
		{
			lock (m_sync)
			{
				int val = m_progressBar.Value;
				m_progressBar.Minimum = 0;
				m_progressBar.Maximum = 25;
				
				// The value climbs from 0 to 25 and then wraps to 0, so a full sweep is 26 steps.
				if (val < m_progressBar.Maximum)
					m_progressBar.Value++;
				else
					m_progressBar.Value = 0;
				
				System.Windows.Forms.Application.DoEvents();
				
				try
				{
					// Nothing here pulses m_sync, so each wait runs its full 250 ms, making a
					// sweep about 6.5 seconds.
					System.Threading.Monitor.Wait(m_sync, 250);
				}
				catch (System.Threading.ThreadInterruptedException ie)
				{
				}
				catch (System.Exception e)
				{
				}
			}
		}

		private static void doRunAsync(java.lang.Runnable r)
		{
			if (r != null)
				r.run(); //Invoke the run on the control
		}		

		private void stopProgress()
		{
			m_timerRunning = false;
		}

		private void  applyLayout(bool showProgress)
		{
			this.SuspendLayout();

			// Needs a non-null search string; an empty one hides the buttons and labels so the
			// table fills the pane.
			bool empty = m_model.getSearchString().Equals("");

			m_last.Visible = !showProgress && !empty;
			m_next.Visible = !showProgress && !empty;
			m_back.Visible = !showProgress && !empty;
			m_first.Visible = !showProgress && !empty;
			m_showingLbl.Visible = !showProgress && !empty;
			m_queryLbl.Visible = !showProgress && !empty;
			m_progressBar.Visible = showProgress;
			
			String theConstraints = "";

			// Constraints name controls by the Name set in InitializeComponent, so renaming a
			// control means editing these strings and the constructor's TabOrder string.
			if (showProgress)
				theConstraints = "m_progressBar.left=form.left,m_progressBar.top=form.top,m_progressBar.right=m_table.right,m_table.top=m_progressBar.bottom+3,m_table.left=form.left,m_table.right=form.right,m_table.bottom=form.bottom";
			else if (empty)
				theConstraints = "m_table.top=form.top,m_table.left=form.left,m_table.right=form.right,m_table.bottom=form.bottom";
			else
				theConstraints = "m_last.right=form.right,m_last.top=form.top,m_next.right=m_last.left-3,m_next.top=m_last.top,m_first.left=form.left,m_first.top=m_last.top,m_back.left=m_first.right+3,m_back.top=m_last.top,m_showingLbl.left=m_back.right+3,m_showingLbl.top=m_last.center,m_queryLbl.left=m_showingLbl.right-3,m_queryLbl.top=m_last.center,m_queryLbl.right=m_next.left-6,m_table.top=m_last.bottom+3,m_table.left=form.left,m_table.right=form.right,m_table.bottom=form.bottom";

			this.setConstraints(theConstraints);
			this.ResumeLayout(true);
		}
      
		private void  InitializeComponent()
		{
			m_table = new ResultsTable(this);
			m_next = new SizableButton(this);
			m_back = new SizableButton(this);
			m_first = new SizableButton(this);
			m_last = new SizableButton(this);
			m_showingLbl = new Label();
			m_queryLbl = new SizableLabel(this);
			m_tip = new ToolTip();
			m_progressBar = new ProgressBar();


			SuspendLayout();

			//m_table
			m_table.Name = "m_table";
			m_table.setAllowSorting(false);
			m_table.setColumnAutoWidth(true);
			m_table.setMultiSelect(false);

			//Buttons
			m_next.Name = "m_next";
			m_next.Text = ">";
			m_next.Width = 24;
			m_next.Click += new System.EventHandler(nextClick);
			m_next.Enabled = false;

			m_back.Name = "m_back";
			m_back.Text = "<";
			m_back.Width = 24;
			m_back.Click += new System.EventHandler(backClick);
			m_back.Enabled = false;
			
			m_first.Name = "m_first";
			m_first.Text = "<<";
			m_first.Width = 32;
			m_first.Click += new System.EventHandler(firstClick);
			m_first.Enabled = false;
			
			m_last.Name = "m_last";
			m_last.Text = ">>";
			m_last.Width = 32;
			m_last.Click += new System.EventHandler(lastClick);
			m_last.Enabled = false;
			
			//Showing
			m_showingLbl.Name = "m_showingLbl";
			m_showingLbl.Text = java.text.MessageFormat.format(Res.getActionInfo(ResIDs.GANTRY_RESULTS_PANE_SHOWING_LBL_ACTION).getText(), new System.Object[]{new java.lang.Integer(0), new java.lang.Integer(0), new java.lang.Integer(0)});
			m_showingLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			//Query
			m_queryLbl.Name = "m_queryLbl";
			m_queryLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_queryLbl.Font = new System.Drawing.Font(m_queryLbl.Font, System.Drawing.FontStyle.Bold);

			//Progress
			m_progressBar.Name = "m_progressBar";
			m_progressBar.Size = new System.Drawing.Size(40, 16);
			m_progressBar.Visible = false;
			
			//Tooltip
			m_tip.Active = true;

			//Add	
			Controls.Add(m_table);
			Controls.Add(m_next);
			Controls.Add(m_back);
			Controls.Add(m_first);
			Controls.Add(m_last);
			Controls.Add(m_showingLbl);
			Controls.Add(m_queryLbl);
			Controls.Add(m_progressBar);

			//Apply
			this.Name = "ResultsPane";
			this.Size = new System.Drawing.Size(400, 400);

			ResumeLayout(false);	
		}
	  
		/// <summary>
		/// Labels and button states change only in populateResults, not here.
		/// </summary>
		private void  nextClick(System.Object sender, System.EventArgs e)
		{			
			m_model.searchForward();
		}
      
		private void  backClick(System.Object sender, System.EventArgs e)
		{			
			m_model.searchPrevious();
		}
      
		private void  firstClick(System.Object sender, System.EventArgs e)
		{		
			m_model.searchToBeginning();
		}
      
		private void  lastClick(System.Object sender, System.EventArgs e)
		{	      
			m_model.searchToEnd();
		}
	}
}
