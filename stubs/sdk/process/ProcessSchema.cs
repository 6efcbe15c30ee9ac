// Stand-in for the server SDK's server (process half): the properties, enumerations and numbering
// of the process-item types (change requests, tasks, topics, requirements, stories, sprints, work
// records, change packages, traces) in the in-process server's schema, the filters a new
// repository starts with, and the record factories of the process classes.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin.store
{
	internal static partial class Factories
	{
		static partial void registerProcess()
		{
			items["ChangeRequest"] = (Create) delegate(Server s, Record r) { return new ChangeRequest(s, r); };
			items["Task"] = (Create) delegate(Server s, Record r) { return new Task(s, r); };
			items["Topic"] = (Create) delegate(Server s, Record r) { return new Topic(s, r); };
			items["Requirement"] = (Create) delegate(Server s, Record r) { return new Requirement(s, r); };
			items["Story"] = (Create) delegate(Server s, Record r) { return new Story(s, r); };
			items["Sprint"] = (Create) delegate(Server s, Record r) { return new Sprint(s, r); };
			items["Plan"] = (Create) delegate(Server s, Record r) { return new Plan(s, r); };
			items["Test"] = (Create) delegate(Server s, Record r) { return new Test(s, r); };
			items["TestRun"] = (Create) delegate(Server s, Record r) { return new TestRun(s, r); };
			items["Concept"] = (Create) delegate(Server s, Record r) { return new Concept(s, r); };
			items["Whiteboard"] = (Create) delegate(Server s, Record r) { return new WhiteBoard(s, r); };
			items["ChangePackage"] = (Create) delegate(Server s, Record r) { return new ChangePackage(s, r); };
			items["Trace"] = (Create) delegate(Server s, Record r) { return new Trace(s, r); };
			newItems["ChangeRequest"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new ChangeRequest(t, p, v); };
			newItems["Task"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Task(t, p, v); };
			newItems["Topic"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Topic(t, p, v); };
			newItems["Requirement"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Requirement(t, p, v); };
			newItems["Story"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Story(t, p, v); };
			newItems["Sprint"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Sprint(t, p, v); };
			newItems["Plan"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Plan(t, p, v); };
			newItems["Test"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Test(t, p, v); };
			newItems["TestRun"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new TestRun(t, p, v); };
			newItems["Concept"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new Concept(t, p, v); };
			newItems["Whiteboard"] = (CreateNew) delegate(com.tormelin.Type t, Folder p, View v) { return new WhiteBoard(t, p, v); };
			types["ChangeRequest"] = (Create) delegate(Server s, Record r) { return new ChangeRequest.Type(s, r); };
			types["Task"] = (Create) delegate(Server s, Record r) { return new Task.Type(s, r); };
			types["Topic"] = (Create) delegate(Server s, Record r) { return new Topic.Type(s, r); };
			types["Requirement"] = (Create) delegate(Server s, Record r) { return new Requirement.Type(s, r); };
			types["Story"] = (Create) delegate(Server s, Record r) { return new Story.Type(s, r); };
			types["Sprint"] = (Create) delegate(Server s, Record r) { return new Sprint.Type(s, r); };
			types["Plan"] = (Create) delegate(Server s, Record r) { return new Plan.Type(s, r); };
			types["Test"] = (Create) delegate(Server s, Record r) { return new Test.Type(s, r); };
			types["TestRun"] = (Create) delegate(Server s, Record r) { return new TestRun.Type(s, r); };
			types["Concept"] = (Create) delegate(Server s, Record r) { return new Concept.Type(s, r); };
			types["Whiteboard"] = (Create) delegate(Server s, Record r) { return new WhiteBoard.Type(s, r); };
			types["ChangePackage"] = (Create) delegate(Server s, Record r) { return new ChangePackage.Type(s, r); };
			types["Change"] = (Create) delegate(Server s, Record r) { return new Change.Type(s, r); };
			types["Trace"] = (Create) delegate(Server s, Record r) { return new Trace.Type(s, r); };
			types["Label"] = (Create) delegate(Server s, Record r) { return new Label.Type(s, r); };
			types["PromotionState"] = (Create) delegate(Server s, Record r) { return new PromotionState.Type(s, r); };
			types["WorkRecord"] = (Create) delegate(Server s, Record r) { return new WorkRecord.Type(s, r); };
			kinds[Labels.LABEL] = (Create) delegate(Server s, Record r) { return new Label(s, r); };
			kinds[Labels.PROMOTION_STATE] = (Create) delegate(Server s, Record r) { return new PromotionState(s, r); };
			kinds[WorkRecord.KIND] = (Create) delegate(Server s, Record r) { return new WorkRecord(s, r); };
			kinds[Link.KIND] = (Create) delegate(Server s, Record r) { return new Link(s, r); };
			kinds[Filter.KIND] = (Create) delegate(Server s, Record r) { return new Filter(s, r); };
			kinds[Query.KIND] = (Create) delegate(Server s, Record r) { return new Query(s, r); };
			kinds[Change.KIND] = (Create) delegate(Server s, Record r) { return new Change(s, r); };
			properties[ProcessSchema.PROCESS_ITEM] = (Create) delegate(Server s, Record r) { return new ChangePackage.Type.ProcessItemProperty(s, r); };
			properties[ProcessSchema.STREAM_STATE] = (Create) delegate(Server s, Record r) { return ProcessSchema.streamStateProperty(s, r); };
			properties[ProcessSchema.TARGET_RELEASES] = (Create) delegate(Server s, Record r) { return ProcessSchema.targetReleasesProperty(s, r); };
			properties[ProcessSchema.VCM_MERGE_STATUS] = (Create) delegate(Server s, Record r) { return new viewcomparemerge.MergeStatusProperty(s, r); };
			properties[ProcessSchema.VCM_MERGE_ACTION] = (Create) delegate(Server s, Record r) { return new viewcomparemerge.MergeActionProperty(s, r); };
			properties[ProcessSchema.VCM_ACTION_OVERRIDDEN] = (Create) delegate(Server s, Record r) { return new viewcomparemerge.IsActionOverriddenProperty(s, r); };
			Repository.Opened += ProcessSchema.define;
			Repository.Created += ProcessSchema.defaultFilters;
		}
	}

	/// <summary>The process half of the schema, defined on every open (idempotent).</summary>
	internal static class ProcessSchema
	{
		/// <summary>Property kinds of the process classes.</summary>
		public const string PROCESS_ITEM = "ProcessItem";
		public const string STREAM_STATE = "StreamState";
		public const string TARGET_RELEASES = "TargetReleases";
		public const string VCM_MERGE_STATUS = "VCMMergeStatus";
		public const string VCM_MERGE_ACTION = "VCMMergeAction";
		public const string VCM_ACTION_OVERRIDDEN = "VCMIsActionOverridden";

		internal static Property streamStateProperty(Server s, Record r)
		{
			if (r.str("Owner") == "Requirement")
				return new Requirement.Type.StreamStateProperty(s, r);
			return new ChangeRequest.Type.StreamStateProperty(s, r);
		}

		internal static Property targetReleasesProperty(Server s, Record r)
		{
			if (r.str("Owner") == "Story")
				return new Story.Type.TargetReleasesProperty(s, r);
			return new Sprint.Type.TargetReleasesProperty(s, r);
		}

		private static void enums(Repository repo, Record property, EnumeratedValue[] values)
		{
			foreach (EnumeratedValue v in values)
				Schema.defineEnum(repo, property, v.getCode(), v.getDisplayName(), "Closed", v.isClosedState());
		}

		private static void enums(Repository repo, Record property, params object[] codesAndNames)
		{
			for (int i = 0; i + 1 < codesAndNames.Length; i += 2)
				Schema.defineEnum(repo, property, (int) codesAndNames[i], (string) codesAndNames[i + 1]);
		}

		internal static void define(Repository repo)
		{
			lock (Repository.sync)
			{
				defineChangeRequest(repo);
				defineTask(repo);
				defineTopic(repo);
				defineRequirement(repo);
				defineAgile(repo);
				defineOthers(repo);
			}
		}

		/// <summary>A new repository's filters: one public filter of each type whose items the
		/// client lists, named after the type and showing its primary descriptor.</summary>
		internal static void defaultFilters(Repository repo)
		{
			lock (Repository.sync)
			{
				// Created comes before Opened: the process types get their descriptors first.
				define(repo);
				foreach (Record t in repo.find(Schema.TYPE, "Component", true))
				{
					Record f = repo.create(Filter.KIND, null);
					f.set("Type", t.str("Name"));
					f.set("CreatedTime", System.DateTime.UtcNow);
					f.set("Name", t.str("DisplayName"));
					f.set("Context", Filter.Context.BOTH.getID());
					f.set("Public", true);
					f.set("Columns", new string[] { t.str("PrimaryDescriptor") + "|80" });
					f.set("Groupings", new string[0]);
				}
			}
		}

		private static void defineChangeRequest(Repository repo)
		{
			const string T = "ChangeRequest";
			Record type = Schema.type(repo, T);
			type.set("PrimaryDescriptor", "ChangeNumber");
			type.set("SecondaryDescriptor", "Synopsis");
			type.set("StatusProperty", "Status");
			type.set("AssignableProperty", "Responsibility");
			Schema.defineProperty(repo, T, "ChangeNumber", "Number", Schema.INTEGER, "Calculated", "server", "UserModifiable", false, "PrimaryDescriptor", true, "Descriptor", true);
			Schema.defineProperty(repo, T, "Synopsis", "Synopsis", Schema.TEXT, "Required", true, "MaxLength", 2000, "Descriptor", true);
			enums(repo, Schema.defineProperty(repo, T, "Status", "Status", Schema.ENUMERATED, "Required", true, "Default", ChangeRequest.Status.NEW.getCode()), ChangeRequest.Status.ALL);
			enums(repo, Schema.defineProperty(repo, T, "Priority", "Priority", Schema.ENUMERATED), 0, "None", 1, "High", 2, "Medium", 3, "Low");
			Record severity = Schema.defineProperty(repo, T, "Severity", "Severity", Schema.ENUMERATED, "Default", ChangeRequest.Severity.MEDIUM.getCode());
			foreach (EnumeratedValue v in new EnumeratedValue[] { ChangeRequest.Severity.HIGH, ChangeRequest.Severity.MEDIUM, ChangeRequest.Severity.LOW })
				Schema.defineEnum(repo, severity, v.getCode(), v.getDisplayName());
			enums(repo, Schema.defineProperty(repo, T, "Platform", "Platform", Schema.ENUMERATED), 0, "All", 1, "Windows", 2, "Linux", 3, "Other");
			Record crType = Schema.defineProperty(repo, T, "Type", "Type", Schema.ENUMERATED, "Default", ChangeRequest.ChangeRequestType.DEFECT.getCode());
			foreach (EnumeratedValue v in new EnumeratedValue[] { ChangeRequest.ChangeRequestType.DEFECT, ChangeRequest.ChangeRequestType.SUGGESTION })
				Schema.defineEnum(repo, crType, v.getCode(), v.getDisplayName());
			Schema.defineProperty(repo, T, "ExternalReference", "External Reference", Schema.TEXT, "MaxLength", 254);
			Schema.defineProperty(repo, T, "Component", "Component", Schema.TEXT, "MaxLength", 254);
			Schema.defineProperty(repo, T, "Category", "Category", Schema.TEXT, "MaxLength", 254);
			Schema.defineProperty(repo, T, "LastBuildTested", "Last Build Tested", Schema.OBJECT, "TypeOfValue", "Label");
			Schema.defineProperty(repo, T, "AddressedIn", "Addressed In", Schema.OBJECT, "TypeOfValue", "Label");
			Schema.defineProperty(repo, T, "AddressedBy", "Addressed By", Schema.OBJECT, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, T, "Responsibility", "Responsibility", Schema.OBJECT, "TypeOfValue", "User");
			Schema.defineProperty(repo, T, "EnteredBy", "Entered By", Schema.OBJECT, "TypeOfValue", "User", "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, T, "EnteredOn", "Entered On", Schema.DATETIME, "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, T, "Description", "Description", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "TestCommand", "Test Command", Schema.TEXT, "MaxLength", 254);
			Schema.defineProperty(repo, T, "WorkAround", "Work Around", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "Fix", "Fix", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "StreamState", "Stream State", STREAM_STATE, "Calculated", "server", "UserModifiable", false, "Advanced", true);
		}

		private static void defineTask(Repository repo)
		{
			const string T = "Task";
			Record type = Schema.type(repo, T);
			type.set("PrimaryDescriptor", "StTaskNumber");
			type.set("SecondaryDescriptor", "StTaskName");
			type.set("StatusProperty", "StTaskStatus");
			type.set("AssignableProperty", "StTaskResponsibility");
			Schema.defineProperty(repo, T, "StTaskNumber", "Number", Schema.INTEGER, "Calculated", "server", "UserModifiable", false, "PrimaryDescriptor", true, "Descriptor", true);
			Schema.defineProperty(repo, T, "StTaskName", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "Descriptor", true);
			enums(repo, Schema.defineProperty(repo, T, "StTaskStatus", "Status", Schema.ENUMERATED, "Default", Task.Status.PENDING.getCode()), Task.Status.ALL);
			enums(repo, Schema.defineProperty(repo, T, "StTaskPriority", "Priority", Schema.ENUMERATED), 0, "None", 1, "High", 2, "Medium", 3, "Low");
			Record origin = Schema.defineProperty(repo, T, "StTaskOrigin", "Origin", Schema.ENUMERATED, "Default", Task.Origin.TORMELIN.getCode(), "UserModifiable", false);
			foreach (EnumeratedValue v in new EnumeratedValue[] { Task.Origin.TORMELIN, Task.Origin.MSPROJECT })
				Schema.defineEnum(repo, origin, v.getCode(), v.getDisplayName());
			Schema.defineProperty(repo, T, "StTaskParentID", "Parent Task", Schema.INTEGER, "Default", -1);
			Schema.defineProperty(repo, T, "StTaskResponsibility", "Responsibility", Schema.OBJECT, "TypeOfValue", "User");
			Schema.defineProperty(repo, T, "StTaskResourceIDs", "Resources", Schema.OBJECT_ARRAY, "TypeOfValue", "User");
			Schema.defineProperty(repo, T, "StTaskResourceCount", "Resource Count", Schema.INTEGER, "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, T, "StTaskMilestone", "Milestone", Schema.BOOLEAN);
			Schema.defineProperty(repo, T, "StTaskDuration", "Duration", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "StTaskPercentComplete", "Percent Complete", Schema.INTEGER);
			Schema.defineProperty(repo, T, "StTaskNeedsAttention", "Needs Attention", Schema.BOOLEAN);
			Schema.defineProperty(repo, T, "StTaskAttentionNotes", "Attention Notes", Schema.TEXT, "MaxLength", 2000);
			Schema.defineProperty(repo, T, "StTaskNotes", "Notes", Schema.TEXT, "MaxLength", 20000);
			enums(repo, Schema.defineProperty(repo, T, "StTaskType", "Task Type", Schema.ENUMERATED), 0, "Fixed Units", 1, "Fixed Duration", 2, "Fixed Work");
			Schema.defineProperty(repo, T, "StTaskWBSCode", "WBS Code", Schema.TEXT, "MaxLength", 254);
			enums(repo, Schema.defineProperty(repo, T, "StTaskConstraintType", "Constraint Type", Schema.ENUMERATED), 0, "As Soon As Possible", 1, "As Late As Possible", 2, "Must Start On", 3, "Must Finish On", 4, "Start No Earlier Than", 5, "Start No Later Than", 6, "Finish No Earlier Than", 7, "Finish No Later Than");
			Schema.defineProperty(repo, T, "StTaskConstraintDate", "Constraint Date", Schema.DATETIME);
			Schema.defineProperty(repo, T, "StTaskMSProjectFileName", "Project File", Schema.TEXT, "MaxLength", 254, "UserModifiable", false);
			Schema.defineProperty(repo, T, "StTaskUniqueID", "Unique ID", Schema.INTEGER, "UserModifiable", false);
			Schema.defineProperty(repo, T, "Is Replicated", "Is Replicated", Schema.BOOLEAN, "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, T, "StTaskMSProjectLastUpdate", "Project Last Update", Schema.DATETIME, "UserModifiable", false);
			Schema.defineProperty(repo, T, "StTaskEstimatedStart", "Estimated Start", Schema.DATETIME);
			Schema.defineProperty(repo, T, "StTaskEstimatedFinish", "Estimated Finish", Schema.DATETIME);
			Schema.defineProperty(repo, T, "StTaskEstimatedHours", "Estimated Hours", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "StTaskActualStart", "Actual Start", Schema.DATETIME);
			Schema.defineProperty(repo, T, "StTaskActualFinish", "Actual Finish", Schema.DATETIME);
			Schema.defineProperty(repo, T, "StTaskActualHours", "Actual Hours", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "StTaskEstimatedStartVariance", "Estimated Start Variance", Schema.INTEGER);
			Schema.defineProperty(repo, T, "StTaskEstimatedFinishVariance", "Estimated Finish Variance", Schema.INTEGER);
			Schema.defineProperty(repo, T, "StTaskEstimatedHoursVariance", "Estimated Hours Variance", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "WorkRecCount", "Work Records", Schema.INTEGER, "Calculated", "server", "UserModifiable", false);

			Schema.defineProperty(repo, "WorkRecord", "StWorkComment", "Notes", Schema.TEXT, "MaxLength", 2000);
			Schema.defineProperty(repo, "WorkRecord", "StWorkPerformedBy", "Performed By", Schema.OBJECT, "TypeOfValue", "User");
			Schema.defineProperty(repo, "WorkRecord", "StWorkDate", "Date Worked On", Schema.DATE);
			Schema.defineProperty(repo, "WorkRecord", "StWorkTime", "Time Worked", Schema.TIMESPAN);
			Schema.defineProperty(repo, "WorkRecord", "StWorkRemaining", "Estimated Time Remaining", Schema.TIMESPAN);
		}

		private static void defineTopic(Repository repo)
		{
			const string T = "Topic";
			Record type = Schema.type(repo, T);
			type.set("PrimaryDescriptor", "TopicNumber");
			type.set("SecondaryDescriptor", "Title");
			type.set("StatusProperty", "Status");
			Schema.defineProperty(repo, T, "TopicNumber", "Number", Schema.INTEGER, "Calculated", "server", "UserModifiable", false, "PrimaryDescriptor", true, "Descriptor", true);
			Schema.defineProperty(repo, T, "Title", "Title", Schema.TEXT, "Required", true, "MaxLength", 254, "Descriptor", true);
			Schema.defineProperty(repo, T, "Description", "Description", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "ParentTopicID", "Parent Topic", Schema.INTEGER, "Default", -1);
			Schema.defineProperty(repo, T, "RecipientIDs", "Recipients", Schema.OBJECT_ARRAY, "TypeOfValue", "User");
			Schema.defineProperty(repo, T, "RecipientCount", "Recipient Count", Schema.INTEGER, "Calculated", "server", "UserModifiable", false);
			Record priority = Schema.defineProperty(repo, T, "Priority", "Priority", Schema.ENUMERATED, "Default", Topic.Priority.NORMAL.getCode());
			foreach (EnumeratedValue v in new EnumeratedValue[] { Topic.Priority.LOW, Topic.Priority.NORMAL, Topic.Priority.HIGH })
				Schema.defineEnum(repo, priority, v.getCode(), v.getDisplayName());
			Record status = Schema.defineProperty(repo, T, "Status", "Status", Schema.ENUMERATED, "Default", Topic.Status.ACTIVE.getCode());
			foreach (EnumeratedValue v in new EnumeratedValue[] { Topic.Status.ACTIVE, Topic.Status.INACTIVE })
				Schema.defineEnum(repo, status, v.getCode(), v.getDisplayName(), "Closed", v.isClosedState());
		}

		private static void defineRequirement(Repository repo)
		{
			const string T = "Requirement";
			Record type = Schema.type(repo, T);
			type.set("PrimaryDescriptor", "RequirementNumber");
			type.set("SecondaryDescriptor", "Name");
			type.set("StatusProperty", "Status");
			type.set("AssignableProperty", "Owner");
			Schema.defineProperty(repo, T, "RequirementNumber", "Number", Schema.INTEGER, "Calculated", "server", "UserModifiable", false, "PrimaryDescriptor", true, "Descriptor", true);
			Schema.defineProperty(repo, T, "Name", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "Descriptor", true);
			enums(repo, Schema.defineProperty(repo, T, "Status", "Status", Schema.ENUMERATED, "Default", Requirement.Status.SUBMITTED.getCode()), Requirement.Status.ALL);
			enums(repo, Schema.defineProperty(repo, T, "Priority", "Priority", Schema.ENUMERATED), 0, "None", 1, "Essential", 2, "Useful", 3, "Desirable");
			enums(repo, Schema.defineProperty(repo, T, "Type", "Type", Schema.ENUMERATED), 0, "Functional", 1, "Performance", 2, "Usability", 3, "Interface", 4, "Other");
			Schema.defineProperty(repo, T, "Owner", "Owner", Schema.OBJECT, "TypeOfValue", "User");
			Schema.defineProperty(repo, T, "ParentRequirementID", "Parent Requirement", Schema.INTEGER, "Default", -1);
			Schema.defineProperty(repo, T, "Disabled", "Disabled", Schema.INTEGER, "Default", 0);
			Schema.defineProperty(repo, T, "ExternalReference", "External Reference", Schema.TEXT, "MaxLength", 254);
			Schema.defineProperty(repo, T, "Description", "Description", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "ResponsibleIDs", "Responsible", Schema.OBJECT_ARRAY, "TypeOfValue", "User");
			Schema.defineProperty(repo, T, "ResponsibleCount", "Responsible Count", Schema.INTEGER, "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, T, "AmbiguitiesFound", "Ambiguities Found", Schema.INTEGER);
			Schema.defineProperty(repo, T, "RevisedDescription", "Revised Description", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "Comments", "Comments", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "ExpectedEffort", "Expected Effort", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "LowEffort", "Low Effort", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "HighEffort", "High Effort", Schema.DOUBLE);
			Schema.defineProperty(repo, T, "Notes", "Notes", Schema.TEXT, "MaxLength", 20000);
			Schema.defineProperty(repo, T, "StreamState", "Stream State", STREAM_STATE, "Calculated", "server", "UserModifiable", false, "Advanced", true);
		}

		private static void defineAgile(Repository repo)
		{
			foreach (string T in new string[] { "Story", "Sprint" })
			{
				Record type = Schema.type(repo, T);
				type.set("PrimaryDescriptor", "Name");
				Schema.defineProperty(repo, T, "Name", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true, "Descriptor", true);
				Schema.defineProperty(repo, T, "Description", "Description", Schema.TEXT, "MaxLength", 20000);
				Schema.defineProperty(repo, T, "TargetReleases", "Target Releases", TARGET_RELEASES, "TypeOfValue", "Label");
			}
			foreach (string T in new string[] { "Plan", "Test", "TestRun", "Concept", "Whiteboard" })
			{
				Record type = Schema.type(repo, T);
				type.set("PrimaryDescriptor", "Name");
				Schema.defineProperty(repo, T, "Name", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true, "Descriptor", true);
				Schema.defineProperty(repo, T, "Description", "Description", Schema.TEXT, "MaxLength", 20000);
			}
		}

		private static void defineOthers(Repository repo)
		{
			Record cp = Schema.type(repo, "ChangePackage");
			cp.set("PrimaryDescriptor", "Name");
			Schema.defineProperty(repo, "ChangePackage", "Name", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true, "Descriptor", true);
			Schema.defineProperty(repo, "ChangePackage", "Description", "Description", Schema.TEXT, "MaxLength", 2000);
			Schema.defineProperty(repo, "ChangePackage", "Responsibility", "Responsibility", Schema.OBJECT, "TypeOfValue", "User");
			Schema.defineProperty(repo, "ChangePackage", "ProcessItem", "Process Item", PROCESS_ITEM, "UserModifiable", false);
			Schema.defineProperty(repo, "ChangePackage", "CommittedTime", "Committed Time", Schema.DATETIME, "Calculated", "server", "UserModifiable", false);
			Schema.defineProperty(repo, "ChangePackage", "ChangeCount", "Change Count", Schema.INTEGER, "Calculated", "server", "UserModifiable", false);

			Schema.defineProperty(repo, "Change", "ChangePackageID", "Change Package", Schema.OBJECT, "TypeOfValue", "ChangePackage", "UserModifiable", false);
			Schema.defineProperty(repo, "Change", "ChangeType", "Change Type", Schema.INTEGER, "UserModifiable", false);
			Schema.defineProperty(repo, "Change", "ItemType", "Item Type", Schema.TEXT, "UserModifiable", false);
			Schema.defineProperty(repo, "Change", "CreatedTime", "Created Time", Schema.DATETIME, "UserModifiable", false);
			Schema.defineProperty(repo, "Change", "CreatedUserID", "Created By", Schema.OBJECT, "TypeOfValue", "User", "UserModifiable", false);

			Record trace = Schema.type(repo, "Trace");
			trace.set("PrimaryDescriptor", "Description");
			Schema.defineProperty(repo, "Trace", "Description", "Description", Schema.TEXT, "MaxLength", 2000, "PrimaryDescriptor", true, "Descriptor", true);
			Record traceType = Schema.defineProperty(repo, "Trace", "Type", "Trace Type", Schema.ENUMERATED, "Default", Trace.TraceType.MANUAL.getCode());
			foreach (EnumeratedValue v in new EnumeratedValue[] { Trace.TraceType.MANUAL, Trace.TraceType.COPY, Trace.TraceType.PROCESS_ITEM })
				Schema.defineEnum(repo, traceType, v.getCode(), v.getDisplayName());
			Schema.defineProperty(repo, "Trace", "SourceURL", "Source", Schema.TEXT, "UserModifiable", false);
			Schema.defineProperty(repo, "Trace", "TargetURL", "Target", Schema.TEXT, "UserModifiable", false);

			Record label = Schema.type(repo, "Label");
			label.set("PrimaryDescriptor", "Name");
			Schema.defineProperty(repo, "Label", "Name", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true);
			Schema.defineProperty(repo, "Label", "Description", "Description", Schema.TEXT, "MaxLength", 2000);
			Record ps = Schema.type(repo, "PromotionState");
			ps.set("PrimaryDescriptor", "Name");
			Schema.defineProperty(repo, "PromotionState", "Name", "Name", Schema.TEXT, "Required", true, "MaxLength", 254, "PrimaryDescriptor", true);
			Schema.defineProperty(repo, "PromotionState", "Description", "Description", Schema.TEXT, "MaxLength", 2000);

			// What a merge preview's items tell of their difference (see Item.computed).
			enums(repo, Schema.defineProperty(repo, "Item", "VCMMergeStatus", "Merge Status", VCM_MERGE_STATUS, "Calculated", "server", "UserModifiable", false), 0, "Excluded", 1, "Unchanged", 2, "Resolved", 3, "Unresolved", 4, "Changed");
			Record action = Schema.defineProperty(repo, "Item", "VCMMergeAction", "Merge Action", VCM_MERGE_ACTION, "Calculated", "server", "UserModifiable", false);
			foreach (viewcomparemerge.MergeAction a in viewcomparemerge.MergeAction.getAllActions())
				Schema.defineEnum(repo, action, a.getID(), a.getName());
			enums(repo, Schema.defineProperty(repo, "Item", "VCMIsActionOverridden", "Action Overridden", VCM_ACTION_OVERRIDDEN, "Calculated", "server", "UserModifiable", false), 0, "No", 1, "Yes");
		}

		/// <summary>Stages the schema's default values of a new item's type (those not set yet).</summary>
		internal static void applyDefaults(TypedResource item)
		{
			Type type = item.getType();
			if (type == null)
				return;
			foreach (Property p in type.getProperties().toList())
			{
				object d = p.m_record.get("Default");
				if (d != null && (item.m_pending == null || !item.m_pending.ContainsKey(p.getName())))
					item.stage(p.getName(), d);
			}
		}

		/// <summary>Stages the next number of a counter on a new item (called before it is stored).</summary>
		internal static void number(TypedResource item, string property, string counter)
		{
			item.stage(property, item.repo().nextNumber(counter));
		}
	}
}

namespace com.tormelin
{
	public partial class TypeCollection
	{
		public ChangeRequest.Type CHANGE_REQUEST;
		public Task.Type TASK;
		public Topic.Type TOPIC;
		public Requirement.Type REQUIREMENT;
		public ChangePackage.Type CHANGE_PACKAGE;
		public Change.Type CHANGE;
		public Trace.Type TRACE;
		public Label.Type LABEL;
		public PromotionState.Type PROMOTION_STATE;
		public WorkRecord.Type WORK_RECORD;

		partial void initProcessTypes()
		{
			CHANGE_REQUEST = find("ChangeRequest") as ChangeRequest.Type;
			TASK = find("Task") as Task.Type;
			TOPIC = find("Topic") as Topic.Type;
			REQUIREMENT = find("Requirement") as Requirement.Type;
			CHANGE_PACKAGE = find("ChangePackage") as ChangePackage.Type;
			CHANGE = find("Change") as Change.Type;
			TRACE = find("Trace") as Trace.Type;
			LABEL = find("Label") as Label.Type;
			PROMOTION_STATE = find("PromotionState") as PromotionState.Type;
			WORK_RECORD = find("WorkRecord") as WorkRecord.Type;
		}
	}
}
