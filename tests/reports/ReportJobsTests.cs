using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using Application = System.Windows.Forms.Application;
using File = System.IO.File;

namespace tests.reports
{
	/// <summary>Reports... on the item list: the dialog answered as a user would (a template of
	/// the Reports folder built beside the client, an output file, a title), the HTML file read
	/// back.</summary>
	[Collection("tormelin-server-home")]
	public class ReportJobsTests
	{
		/// <summary>A type with templates of its own (change requests) and one that takes the
		/// generic templates (stories).</summary>
		[Theory]
		[InlineData("ChangeRequest", "Synopsis", "<TD>1</TD><TD>first &lt;one&gt;</TD>", "<TD>2</TD><TD>second</TD>")]
		[InlineData("Story", "Name", "<TD>first &lt;one&gt;</TD><TD></TD>", "<TD>second</TD><TD></TD>")]
		public void ReportsWritesTheListedItemsIntoTheChosenHtmlFile(string typeName, string property, string first, string second)
		{
			using (ClientSession s = new ClientSession())
			{
				ViewComponent window = s.OpenNewProject();
				Item.Type type = (Item.Type) window.getView().getServer().getTypes().find(typeName);
				foreach (string synopsis in new string[] { "first <one>", "second" })
				{
					Item item = SDKTypeUtils.createNewItem(window.getView().getRootFolder(), type);
					item.setValue(type.getProperties().find(property), synopsis);
					item.update();
				}
				window.selectComponentTab(type);
				ItemsPane pane = window.getSelectedTypeViewer();
				pane.refresh(false, false);
				// The test runner runs a shadow copy of the client: the templates are where the
				// client was built.
				ReportDirectory.setDefaultReportsDir(Path.Combine(Path.GetDirectoryName(new Uri(typeof(TestMain).Assembly.CodeBase).LocalPath), "Reports"));

				string output = Path.Combine(s.Root, "report.html");
				Form report = null;
				Timer timer = new Timer();
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						if (!form.Modal || !form.Visible || form is ProgressMeter || form.Tag != null)
							continue;
						form.Tag = "seen";
						form.BeginInvoke((MethodInvoker) delegate
						{
							// Any other dialog (a refusal; the browser, which Mono cannot start
							// for a document) ends the dialogs.
							if (report != null)
							{
								form.Close();
								report.Close();
								return;
							}
							report = form;
							ClientSession.Find<ListBox>(form).SelectedIndex = 0;
							ClientSession.Find<ReportsComponent>(form).Controls["outputText"].Text = output;
							ClientSession.Find<ReportsComponent>(form).Controls["titleText"].Text = "Demo report";
							form.AcceptButton.PerformClick();
						});
						return;
					}
				};
				timer.Start();
				try
				{
					ItemReportOp op = new ItemReportOp();
					Assert.True(op.isEnabled(pane, s.Errors));
					op.performAction(pane, s.Errors, new DefaultOperationLoggingContext());
				}
				finally
				{
					timer.Dispose();
					java.lang.System.getProperties().remove("tormelin.reports.dir");
				}
				string html = File.ReadAllText(output);
				Assert.Contains("<H1>Demo report</H1>", html);
				Assert.Contains(first, html);
				Assert.Contains(second, html);
				Assert.Contains("<P>2 ", html);
			}
		}

		/// <summary>A Reports.zip beside the client lists its templates for the type and gives
		/// their sections in order; without it a template's sections are none, not an error.</summary>
		[Fact]
		public void ReportsZipBesideTheClientListsItsTemplates()
		{
			com.elrevia.tormelin.gui.util.ObjectMap names = new com.elrevia.tormelin.gui.util.ObjectMap();
			names.put(com.tormelin.Type.__CHANGE_REQUEST, "ChangeRequests");
			Assert.Null(new ReportZipFile(names).getProcessTemplateFileNames("ChangeRequests", "List"));

			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			string zip = Path.Combine(Path.GetDirectoryName(typeof(ReportZipFile).Assembly.Location), "Reports.zip");
			try
			{
				Directory.CreateDirectory(folder);
				foreach (string section in new string[] { "EndReport", "Group1", "Title" })
					File.WriteAllText(Path.Combine(folder, "ChangeRequestsList." + section), "<P>" + section + "</P>");
				System.IO.Compression.ZipFile.CreateFromDirectory(folder, zip);
				ReportZipFile location = new ReportZipFile(names);
				Assert.Equal(new string[] { "List" }, location.getReportTemplates("ChangeRequests", true, true));
				Assert.Equal(new string[] { "ChangeRequestsList.Title", "ChangeRequestsList.Group1", "ChangeRequestsList.EndReport" }, location.getTemplateFileNames("ChangeRequests", "List"));
			}
			finally
			{
				File.Delete(zip);
				Directory.Delete(folder, true);
			}
		}
	}
}
