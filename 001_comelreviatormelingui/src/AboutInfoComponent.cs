/*
 * A WinForms control for an about dialog: a list on the left chooses which panel fills the
 * right-hand main panel, either a splash image or a panel of build labels, a table and a
 * system-info button. InitializeComponent builds every control and stores the widest of three
 * labels in largest. The constructor then puts that value into the layout constraints, so it has
 * to run first. Changing the list selection swaps the child of the main panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.ms.vjsharp.lang;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using j = com.ms.vjsharp.util;
using com.elrevia.tormelin;


namespace com.elrevia.tormelin.gui
{
	public partial class AboutInfoComponent : UserControl
	{
		const String EMPTY = " ";
		const String PERIOD = ".";
		const String HYPHEN = "-";

		UserControl m_infoPanel;
		UserControl m_aboutPanel;
		StylePanel m_mainPanel;

		Label m_customBuildLabel;
		Label m_customBuild;
		Label m_aboutIcon;
		ListBox m_list;

		/// <summary>
		/// Starts as EMPTY and is set by InitializeComponent before the constraints below read it.
		/// </summary>
		String largest = EMPTY;

		public AboutInfoComponent()
			:
			base()
		{
			this.Name = "AboutInfoComponent";

			InitializeComponent();
 
			FormLayoutEngine infoLayout = new FormLayoutEngine();
			infoLayout.SetEnabled(m_infoPanel, true);
			// largest sits where a control name is expected, so the value column (gui, sdk,
			// m_customBuildLabel) starts 12 pixels right of the widest label.
			infoLayout.setConstraints("guiBuild.left=form.left, guiBuild.top=form.top, " +
									  "gui.left=" + largest + ".right+12, gui.top=form.top, " +
									  "build.left=form.left, build.top=guiBuild.bottom+6, " +
									  "sdk.left=" + largest + ".right+12, sdk.top=build.top, " +
									  "m_customBuild.left=form.left, m_customBuild.top=sdk.bottom+6, " +
									  "m_customBuildLabel.left=" + largest + ".right+12, m_customBuildLabel.top=m_customBuild.top, " +
									  "table.left=form.left, table.top=m_customBuild.bottom+6, " +
									  "infoButton.left=form.left, infoButton.bottom=form.bottom, " +
									  "table.right=form.right, table.bottom=infoButton.top-6");

			FormLayoutEngine engine = new FormLayoutEngine();
			engine.SetEnabled(this, true);

			engine.setConstraints("m_list.left=form.left+6, m_list.top=form.top+6, m_list.bottom=form.bottom-6, m_mainPanel.right=form.right-6, m_mainPanel.top=form.top+6, m_mainPanel.bottom=form.bottom-6, m_list.right=m_mainPanel.left-12");
			// Selecting entry 0 fires list_SelectionChanged, which puts the about panel into the
			// main panel.
			m_list.SelectedIndex = 0;
			Size = new System.Drawing.Size(775, 420);
		}

		public virtual void InitializeComponent()
		{
			m_infoPanel = new UserControl();
			m_aboutPanel = new UserControl();
			m_mainPanel = new StylePanel(this);

			this.SuspendLayout();
			m_infoPanel.SuspendLayout();
			m_aboutPanel.SuspendLayout();
			m_mainPanel.SuspendLayout();

			m_list = new ListBox();
			m_list.SelectedIndexChanged += new EventHandler(list_SelectionChanged);
			m_list.Name = "m_list";
			m_list.Size = new System.Drawing.Size(150, 400);
			m_list.TabIndex = 0;
			m_list.Items.Add(Res.getString(ResIDs.ABOUT_TREE_ABOUT_TEXT));
			m_list.Items.Add(Res.getString(ResIDs.ABOUT_TREE_INFO_TEXT));

			Image img = IconCache.getIcon(ApplicationIcon.getSplashImage());
			m_aboutIcon = new Label();
			m_aboutIcon.Image = img;
			m_aboutIcon.Size = new System.Drawing.Size(600, 400);
			m_aboutIcon.Dock = DockStyle.Fill;

			m_aboutPanel.Name = "m_aboutPanel";
			m_aboutPanel.Controls.AddRange(new Control[] { m_aboutIcon });
			m_aboutPanel.Dock = DockStyle.Fill;

			Label guiBuild = new Label();
			guiBuild.Text = Res.getString(ResIDs.ABOUT_BOX_DOTNET_BUILD_NUMBER);
			guiBuild.Name = "guiBuild";

			m_customBuild = new Label();
			m_customBuild.Name = "m_customBuild";
			m_customBuild.Text = EMPTY;

			m_customBuildLabel = new Label();
			m_customBuildLabel.Name = "m_customBuildLabel";
			m_customBuildLabel.Text = EMPTY;

			Label build = new Label();
			build.Text = Res.getString(ResIDs.ABOUT_BOX_STARGATE_BUILD);
			build.Name = "build";

			Label gui = new Label();
			gui.Text = Build.fullName();
			gui.Name = "gui";
			
			Label sdk = new Label();
			string sdkString = SDKDisplayNames.getSDKBuildString();
			int pos = sdkString.IndexOf(HYPHEN);
			if (pos > 0)
				sdkString = sdkString.Substring(0, pos) + PERIOD + sdkString.Substring(pos + 1);
			sdk.Text = sdkString;
			sdk.Name = "sdk";

			AboutTable table = new AboutTable(this);
			table.setValues(new AboutInfo[]{ new AboutInfo(EMPTY, EMPTY) });
			table.Name = "table";

			Button infoButton = new Button();
			infoButton.Text = Res.getActionInfo(ResIDs.ABOUT_BOX_SYSTEM_INFO_ACTION).getText();
			infoButton.Name = "infoButton";
			infoButton.Click += new EventHandler(info_Click);

			m_infoPanel.Name = "m_infoPanel";
			m_infoPanel.Controls.AddRange(new Control[] { guiBuild, gui, build, sdk, m_customBuild, m_customBuildLabel, table, infoButton });

			const int CONTROLS_TO_MEASURE = 3;
			Control[] toMeasure = new Control[CONTROLS_TO_MEASURE];
			toMeasure[0] = guiBuild;
			toMeasure[1] = build;
			toMeasure[2] = m_customBuild;
			largest = UIUtils.largestLength(toMeasure);

			
			m_infoPanel.Dock = DockStyle.Fill;

			m_mainPanel.Name = "m_mainPanel";
			m_mainPanel.Controls.AddRange(new Control[] { m_aboutPanel });
			m_mainPanel.Size = new System.Drawing.Size(600, 400);

			this.Controls.AddRange(new Control[] { m_list, m_mainPanel });
			m_aboutPanel.ResumeLayout(true);
			m_infoPanel.ResumeLayout(true);
			m_mainPanel.ResumeLayout(true);
			this.ResumeLayout(true);
		}


		public virtual void list_SelectionChanged(Object obj, EventArgs args)
		{
			int selectedIndex = m_list.SelectedIndex;

			// An index of -1 (no selection) skips the clear and falls to the last branch, which
			// selects entry 0 and so runs this handler again.
			if (selectedIndex != -1)
			{
				m_mainPanel.SuspendLayout();
				m_mainPanel.Controls.Clear();
			}
			if (selectedIndex == 0)
			{
				m_mainPanel.Controls.Add(m_aboutPanel);
				m_mainPanel.ResumeLayout(true);
			}
			else if (selectedIndex == 1)
			{
				m_mainPanel.Controls.Add(m_infoPanel);
				m_mainPanel.ResumeLayout(true);
			}
			else
			{
				m_list.SelectedIndex = 0;
			}
		}

		public class AboutTable : Table
		{
			private AboutInfoTableModel m_model;

			public AboutTable(AboutInfoComponent enclosingInstance)
				:
				base()
			{
				m_model = new AboutInfoTableModel();
				this.setModel(m_model);

				((DevExpress.XtraGrid.Views.Grid.GridView)m_grid.MainView).OptionsCustomization.AllowSort = false;
				DevExpress.XtraGrid.Views.Grid.GridView grid   = (DevExpress.XtraGrid.Views.Grid.GridView) m_grid.MainView;
				DevExpress.XtraGrid.Columns.GridColumnCollection columns   = grid.Columns;
				int numCols                = columns.Count;
				// Each grid column gets the same fixed width of 300 pixels.
				for (int i = 0; i < numCols; i++)
					columns[i].Width = 300;
			}

			public virtual void setValues(AboutInfo[] values)
			{
				m_model.setAboutInfo(values);
				// Tells the grid that the rows were replaced, not edited in place.
				fireStructureChanged();
			}

			/// <summary>
			/// Empty overrides make the table ignore row selection.
			/// </summary>
			public override void startSelection(){}
			public override void gatherSelection(System.Object o){}
			public override void endSelection(){}
		}

		private class StylePanel : Panel
		{
			public StylePanel(AboutInfoComponent enclosingInstance)
				:
				base()
			{
				// Double-buffered user painting keeps panel swaps from flickering.
				SetStyle(ControlStyles.DoubleBuffer, true);
				SetStyle(ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(ControlStyles.UserPaint, true);
			}
		}
	}
}
