using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using View = com.tormelin.View;

namespace tests.itemtools
{
	/// <summary>The rules the item tools rest on: which view configurations take label changes,
	/// and which export inputs are refused before anything is written.</summary>
	[Collection("tormelin-server-home")]
	public class ItemToolRulesTests
	{
		/// <summary>Labels change at the tip and in a view configured by a label, not in a view
		/// seen as of a time.</summary>
		[Theory]
		[InlineData("tip", true)]
		[InlineData("label", true)]
		[InlineData("time", false)]
		public void LabelsAreAttachedOnlyInTipOrLabelConfigurations(string configuration, bool enabled)
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				View view = vc.getView();
				Item cr = Tools.Cr(vc, "labelled");
				ViewConfiguration cfg = configuration == "tip" ? ViewConfiguration.createTip()
					: configuration == "label" ? ViewConfiguration.createFrom(view.createViewLabel("V1", "", null, false, false))
					: ViewConfiguration.createFrom(new com.tormelin.util.DateTime());
				Item seen = new View(view, cfg).findItem((Item.Type) cr.getType(), cr.getID());
				Assert.Equal(enabled, new ItemLabelAttachOp().isEnabled(new ViewMemberList(seen)));
			}
		}

		/// <summary>A delimiter longer than one character, a folder as the output file and an
		/// existing file the user will not overwrite are each reported, and nothing is written.</summary>
		[Theory]
		[InlineData("delimiter")]
		[InlineData("folder")]
		[InlineData("existing")]
		public void ExportRefusesBadInputAndWritesNothing(string fault)
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent vc = client.OpenNewProject();
				ItemsPane pane = Tools.Pane(vc, Tools.Cr(vc, "exported"));
				string output = fault == "folder" ? client.Root : System.IO.Path.Combine(client.Root, "export.txt");
				if (fault == "existing")
					System.IO.File.WriteAllText(output, "kept");
				Tools.Recorder handler = new Tools.Recorder();
				bool stayedOpen = false;
				Tools.Answer(f =>
				{
					Tools.Named<Control>(f, "m_outputField").Text = output;
					if (fault == "delimiter")
						Tools.Named<ComboBox>(f, "m_delimBox").DataSource = new[] { ";;" };
					f.AcceptButton.PerformClick();
					stayedOpen = f.Visible;
					return false;
				});
				Tools.Run(new ItemExportOp(), pane, handler);
				Assert.True(stayedOpen);
				Assert.Single(handler.Messages);
				if (fault == "folder")
					Assert.True(System.IO.Directory.Exists(output));
				else
					Assert.Equal(fault == "existing" ? "kept" : null, System.IO.File.Exists(output) ? System.IO.File.ReadAllText(output) : null);
			}
		}

		/// <summary>The custom layout dictionary resolves an attribute's tag to that attribute.</summary>
		[Fact]
		public void CustomLayoutAttributeTagResolvesToTheAttribute()
		{
			com.elrevia.tormelin.gui.model.customlayout.ElementInfo.ElementAttribute name = com.elrevia.tormelin.gui.model.customlayout.ElementInfo.ElementAttribute.NAME;
			Assert.Same(name, com.elrevia.tormelin.gui.model.customlayout.AttributeDictionary.getAttribByTag(name.ToString()));
		}
	}
}
