/*
 * Picks how the current view's window is refreshed (push via MPX status events, every fixed
 * interval, or manually) and drives that refresh from one background thread. The constructor reads
 * the workspace options, adds a task listener that refreshes after each completed task, and starts
 * the thread. changeRefreshType and the MPX listeners set m_mpxEnabled and m_autoEnabled, then set
 * m_reset and pulse m_sync so the thread recomputes its wait. In push mode the thread polls
 * isRefreshRequired, which walks the project, view, folders and each component type's item cache.
 * In timed mode it hands a refresh task to the context each interval.
 */
using System;

namespace com{
	namespace elrevia{
		namespace tormelin{
			namespace gui{
				namespace model
				{
					public partial class AutoRefresh
					{
						/// <summary>
						/// The same file property ItemsManager caches for file lists.
						/// </summary>
						private static string FILE_TYPE = "Status";
						/// <summary>
						/// Assigned in the constructor. The numeric strings are fallbacks for the
						/// interval and delay options; after trimming, only "0" turns a check box
						/// option off.
						/// </summary>
						private string WS_OPTION_VALUE_60; // = "60"
						private string WS_OPTION_VALUE_30; // = "30"
						private string WS_OPTION_VALUE_10; // = "10"
						private string WS_OPTION_TRUE; // = "1"
						private string WS_OPTION_FALSE; // = "0"
						/// <summary>
						/// Options as last read by getOptionValues. m_autoVal is the timed interval
						/// in minutes, and m_min and m_max are push delays in seconds.
						/// </summary>
						private bool m_optionAuto;
						private int m_autoVal;
						private bool m_optionMPX;
						private int m_min; // = 0
						private int m_max; // = 0
						/// <summary>
						/// Effective mode for the registered view. Every assignment sets both
						/// together and never makes both true; the refresh thread samples them at
						/// the top of each round.
						/// </summary>
						public bool m_autoEnabled;
						public bool m_mpxEnabled;
						/// <summary>
						/// Set by isRefreshRequired when the window's own type needs its items
						/// refreshed. It is passed to executeRefresh and then cleared.
						/// </summary>
						private bool m_doComponentRefresh;
						/// <summary>
						/// Monitor the refresh thread waits on; pulsing it cuts the current wait
						/// short.
						/// </summary>
						private object m_sync; // = new Object()
						/// <summary>
						/// Set under lock(this) on each mode change; the thread reads and clears it
						/// under the same lock, then skips that round's refresh.
						/// </summary>
						private bool m_reset;
						private com.tormelin.View m_registeredView; // = null
						/// <summary>
						/// Server to the MPX status listener added to it, so a server gets one
						/// listener and that listener can be found again for removal.
						/// </summary>
						private com.elrevia.tormelin.gui.util.ObjectMap m_status; // = new com.elrevia.tormelin.gui.util.ObjectMap()
						/// <summary>
						/// Starts false and becomes true only after a push refresh has run or been
						/// queued. A push refresh that finds a task running queues itself only when
						/// this was true.
						/// </summary>
						private bool m_doFirstMPXRefresh;
						public AutoRefreshContext m_context;
						private java.lang.Thread m_refreshThread;
						/// <summary>
						/// The thread starts with both modes off, so it waits with no timeout until
						/// changeRefreshType or an online event sets a mode and pulses it.
						/// </summary>
						public AutoRefresh(AutoRefreshContext context)
						{
							WS_OPTION_VALUE_60 = "60";
							WS_OPTION_VALUE_30 = "30";
							WS_OPTION_VALUE_10 = "10";
							WS_OPTION_TRUE = "1";
							WS_OPTION_FALSE = "0";
							this.m_context = context;
							m_min = 0;
							m_max = 0;
							m_autoVal = 0;
							m_autoEnabled = false;
							m_mpxEnabled = false;
							m_doComponentRefresh = false;
							m_reset = false;
							m_registeredView = null;
							m_sync = new Object();
							m_status = new com.elrevia.tormelin.gui.util.ObjectMap();
							getOptionValues();
							context.addTaskListener(new AnonymousClassTaskListener(this));
							startRefreshThread();
						}
						
						public virtual bool getWorkspaceAutoRefreshOption()
						{
							return m_optionAuto;
						}
						
						public virtual int getWorkspaceAutoRefreshInterval()
						{
							return m_autoVal;
						}
						
						public virtual bool getMPXEnabledOption()
						{
							return m_optionMPX;
						}
						
						/// <summary>
						/// Push takes precedence over timed refresh; with neither on, the status
						/// bar reports manual.
						/// </summary>
						public virtual System.String getRefreshType()
						{
							if (m_mpxEnabled)
							{
								return Res.getString(ResIDs.STATUS_BAR_INSTANT);
							}
							else if (m_autoEnabled)
							{
								return Res.getString(ResIDs.STATUS_BAR_AUTO);
							}
							else
							{
								return Res.getString(ResIDs.STATUS_BAR_MANUAL);
							}
						}
						
						/// <summary>
						/// A null view means the current view. Clearing m_registeredView first
						/// means a merge preview or a null view never stays registered, so
						/// isRefreshRequired returns false for it.
						/// </summary>
						public virtual void  changeRefreshType(com.tormelin.View view)
						{
							AutoRefresh arTemp = this;
							/*[SYNCHRONIZED]*/lock(this)
							{
								if (view == null)
									view = m_context.getCurrentView();
								m_registeredView = null;
								// The view is registered and a listener added even when push is
								// off, so a later online event can still switch to push. Push is
								// used only when the option is set and the server reports push
								// enabled and responding; otherwise the timed option decides.
								if (view != null && !(view is com.tormelin.viewcomparemerge.MergePreview))
								{
									com.tormelin.Server server = view.getServer();
									// Listeners are only ever added here;
									// registerMPXServerListener skips a server already mapped, so
									// calling this again for the same server adds nothing.
									registerMPXServerListener(server);
									m_registeredView = view;
									if (m_optionMPX)
									{
										if (server.isMPXEnabled() && server.isMPXResponding())
										{
											m_mpxEnabled = true;
											m_autoEnabled = false;
										}
										else
										{
											m_mpxEnabled = false;
											m_autoEnabled = m_optionAuto;
										}
									}
									else
									{
										m_mpxEnabled = false;
										m_autoEnabled = m_optionAuto;
									}
								}
								else
								{
									m_autoEnabled = false;
									m_mpxEnabled = false;
								}
								// Without the pulse the thread would keep the old wait, e.g. up to
								// a full timed interval, before noticing push was turned on.
								arTemp.resetRefreshThread();
								m_context.updateStatusBar();
							}
						}
						
						/// <summary>
						/// Rereads the options, then re-derives the mode for the current view. The
						/// nested lock(this) in changeRefreshType is reentrant, so this does not
						/// block itself.
						/// </summary>
						public virtual void  resetCounters()
						{
							/*[SYNCHRONIZED]*/lock(this)
							{
								getOptionValues();
								changeRefreshType(null);
							}
						}
						
						public virtual void  shutdown()
						{
							/*[SYNCHRONIZED]*/lock(this)
							{
								m_refreshThread.stop();
							}
						}
						
						/// <summary>
						/// Ignores a null server and any server already in m_status, so each server
						/// gets at most one listener from this instance.
						/// </summary>
						public virtual void  registerMPXServerListener(com.tormelin.Server server)
						{
							if (server != null && m_status.get(server) == null)
							{
								com.tormelin.events.MPXStatusListener listener = new AnonymousClassMPXStatusListener(this);
								server.addMPXStatusListener(listener);
								m_status.put(server, listener);
							}
						}
						
						/// <summary>
						/// Reverses registerMPXServerListener; a null server or one with no mapped
						/// listener is left alone.
						/// </summary>
						public virtual void  removeMPXServerListener(com.tormelin.Server server)
						{
							if (server != null)
							{
								System.Object removable = m_status.get(server);
								if (removable != null)
								{
									server.removeMPXStatusListener((com.tormelin.events.MPXStatusListener) removable);
									m_status.remove(server);
								}
							}
						}
						
						/// <summary>
						/// Collects the types whose items the window can show: folders, and
						/// component types except audit types. The change package type is added
						/// when the server's type collection yields one.
						/// </summary>
						public virtual com.tormelin.Type[] getComponentTypes(com.tormelin.Server s)
						{
							com.tormelin.TypeCollection types = s.getTypes();
							com.elrevia.tormelin.gui.util.ObjectList ltypes = new com.elrevia.tormelin.gui.util.ObjectList();
							for (int i = 0; i < types.size(); i++)
							{
								com.tormelin.Type type = (com.tormelin.Type) types.get(i);
								if (SDKTypeUtils.isFolder(type) || (type.isComponentType() && !(type is com.tormelin.Audit.Type)))
									ltypes.add(type);
							}
							com.tormelin.Type x = null;
							// Any exception while reading CHANGE_PACKAGE is swallowed; x stays
							// null, and the type is simply not added.
							try
							{
								x = s.getTypes().CHANGE_PACKAGE;
							}
							catch (System.Exception e)
							{
							}
							if (x != null)
								ltypes.add(x);
							com.tormelin.Type[] result = new com.tormelin.Type[ltypes.size()];
							ltypes.toArray(result);
							return result;
						}
						
						/// <summary>
						/// Reads the workspace refresh options: timed refresh and its interval in minutes,
						/// and push refresh with its delay bounds in seconds. A check box option counts as
						/// on unless it is "0"; values that cannot be read keep what was read before.
						/// </summary>
						private void  getOptionValues()
						{
							try
							{
								com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
								options.reloadIfNeeded();
								// Defaults to off when the option is absent; a value such as "1"
								// or " 1 " turns it on.
								m_optionAuto = !WS_OPTION_FALSE.Equals(options.getOption("Workspace::Auto Refresh", WS_OPTION_FALSE).Trim());
								// Push needs both options on, and each defaults to on when absent.
								m_optionMPX = !WS_OPTION_FALSE.Equals(options.getOption("Workspace::Falcon", WS_OPTION_TRUE).Trim())
									&& !WS_OPTION_FALSE.Equals(options.getOption("Workspace::Instant Refresh", WS_OPTION_TRUE).Trim());
								// A non-numeric value throws here and skips the reads after it;
								// e.g. a bad Refresh Time leaves m_min and m_max as they were.
								m_autoVal = java.lang.Integer.parseInt(options.getOption("Workspace::Refresh Time", WS_OPTION_VALUE_10).Trim());
								m_min = java.lang.Integer.parseInt(options.getOption("Workspace::Instant Refresh Min Time", WS_OPTION_VALUE_10).Trim());
								m_max = java.lang.Integer.parseInt(options.getOption("Workspace::Instant Refresh Max Time", WS_OPTION_VALUE_30).Trim());
							}
							catch (System.Exception)
							{
							}
						}
						
						/// <summary>
						/// run loops forever, so this single thread serves the instance until
						/// shutdown stops it.
						/// </summary>
						private void  startRefreshThread()
						{
							java.lang.Runnable runner = new AnonymousClassRunnable(this);
							m_refreshThread = new java.lang.Thread(runner, "TormeLin Auto Refresh");
							m_refreshThread.start();
						}
						private static void  someError(java.lang.Exception e)
						{
						}
						
						/// <summary>
						/// m_reset is set before the pulse. A thread that has not reached Wait yet
						/// sees the flag under m_sync and skips waiting, so the change is not lost.
						/// run never holds m_sync and the instance lock at the same time.
						/// </summary>
						private void  resetRefreshThread()
						{
							/*[SYNCHRONIZED]*/lock(this)
							{
								m_reset = true;
								lock(m_sync)
								{
									System.Threading.Monitor.PulseAll(m_sync);
								}
							}
						}
						/// <summary>
						/// Counts only while the registered view is still the window's current
						/// view. A refresh flag on the project, view, folders or type collection
						/// returns true at once. Otherwise each component type needing a refresh is
						/// examined: the window's own type returns true and requests a component
						/// refresh; any other type is marked deferred on the context, and the scan
						/// continues.
						/// </summary>
						public virtual bool isRefreshRequired()
						{
							AutoRefresh arTemp = this;
							if (m_registeredView == null)
								return false;
							if (m_registeredView != m_context.getCurrentView())
								return false;
							com.tormelin.Server server = m_registeredView.getServer();
							com.tormelin.Project project = m_registeredView.getProject();
							if (project.isRefreshRequired() || m_registeredView.isRefreshRequired() || m_registeredView.isRefreshFoldersRequired() ||
								server.getTypes().isRefreshRequired())
							{
								return true;
							}
							com.tormelin.Type type = m_context.getCurrentType();
							com.tormelin.Type[] types = getComponentTypes(server);
							for (int i = 0; i < types.Length; i++)
							{
								if (types[i].isRefreshFiltersAndQueriesRequired() || arTemp.isRefreshItemsRequired(types[i]))
								{
									// Types are matched by name rather than by reference, so equal
									// names count as the window's type.
									if (type != null && StringSupport.Equals(types[i].getName(), type.getName()))
									{
										m_doComponentRefresh = true;
										return true;
									}
									m_context.setDeferredRefresh(types[i]);
								}
							}
							return false;
						}
						
						private bool isRefreshItemsRequired(com.tormelin.Type type)
						{
							AutoRefresh arTemp = this;
							
							if (type is com.tormelin.ChangePackage.Type)
							{
								// Change packages are checked through the current view's member
								// cache rather than a folder; no member collection means no
								// refresh.
								com.tormelin.ViewMemberCollection changepackages = m_context.getCurrentView().getViewMembers((com.tormelin.ViewMember.Type) type);
								if (changepackages != null)
								{
									com.tormelin.PropertyCollection populateProps = arTemp.getPopulateProps(type);
									var isRefreshRequired = changepackages.getCache().isRefreshRequired(populateProps);
									return isRefreshRequired;
								}
								return false;
							}
							
							com.tormelin.Folder f = m_context.getFolderForType(type);
							if (f != null)
							{
								// -1 when the context reports full scope for this type, 0
								// otherwise. It is passed through unchanged as the last argument.
								int tmp = m_context.isFullScopeForType(type)?-1:0;
								return f.isRefreshItemsRequired((com.tormelin.Item.Type) type, arTemp.getPopulateProps(type), tmp);
							}
							return false;
						}
						
						/// <summary>
						/// Builds the property list that a type's item cache is populated with, and
						/// caches it on the context, so only the first call per type builds it.
						/// Sources are ReadStatus when the type has it, fixed properties for file
						/// types, the query's properties, and the filter's columns and groupings.
						/// </summary>
						private com.tormelin.PropertyCollection getPopulateProps(com.tormelin.Type type)
						{
							com.tormelin.PropertyCollection result = m_context.getProperties(type);
							if (result != null)
							{
								return result;
							}
							com.tormelin.Filter filter = m_context.getFilterForType(type);
							com.tormelin.Query query = m_context.getQueryForType(type);
							// A set, so a property named by both the query and the filter appears
							// once.
							com.elrevia.tormelin.gui.util.ObjectSet rs = new com.elrevia.tormelin.gui.util.ObjectSet();
							if (type.getProperties().find("ReadStatus") != null)
								rs.add(type.getProperties().find("ReadStatus"));
							if (type is com.tormelin.File.Type)
							{
								rs.add(type.getProperties().find("Charset"));
								rs.add(type.getProperties().find("RootObjectID"));
								rs.add(type.getProperties().find("ContentVersion"));
								rs.add(type.getProperties().find("ID"));
								rs.add(type.getProperties().find("RevisionNumber"));
								rs.add(type.getProperties().find("DotNotation"));
								rs.add(type.getProperties().find("Name"));
								rs.add(type.getProperties().find(FILE_TYPE));
							}
							if (query != null)
							{
								rs.addAll((com.tormelin.Property[]) query.getProperties().toArray(new com.tormelin.Property[0]));
							}
							if (filter != null)
							{
								com.tormelin.Filter.Column[] columns = filter.getColumns();
								if (columns != null)
								{
									for (int i = 0; i < columns.Length; i++)
									{
										rs.add(type.getProperties().find(((com.tormelin.Filter.Column) columns[i]).getProperty().getID()));
									}
								}
								com.tormelin.Filter.Grouping[] groups = filter.getGroupings();
								if (groups != null)
								{
									for (int i = 0; i < groups.Length; i++)
									{
										rs.add(type.getProperties().find(((com.tormelin.Filter.Grouping) groups[i]).getProperty().getID()));
									}
								}
							}
							// Copies the set into an array sized to its count, since
							// PropertyCollection is built from an array.
							com.tormelin.Property[] props = new com.tormelin.Property[rs.size()];
							com.elrevia.tormelin.gui.util.ObjectIterator key = rs.keys();
							int n = 0;
							while (key.hasNext())
							{
								props[n++] = (com.tormelin.Property) key.next();
							}
							
							// The collection that resolveAllDependencies returns is what gets
							// filtered, so any property it adds is kept unless it is
							// client-calculated.
							com.tormelin.PropertyCollection noncalc = com.tormelin.Property.resolveAllDependencies(new com.tormelin.PropertyCollection(props));
							props = (com.tormelin.Property[]) noncalc.toArray(new com.tormelin.Property[0]);
							com.tormelin.PropertyCollection populateProperties = new com.tormelin.PropertyCollection();
							for (int i = 0; i < props.Length; i++)
							{
								com.tormelin.Property prop = props[i];
								if (!prop.isClientCalculated())
									populateProperties.add(prop);
							}
							m_context.setProperties(type, populateProperties);
							return populateProperties;
						}

						public virtual System.Object MemberwiseClone()
						{
							com.ms.vjsharp.lang.ObjectImpl.clone(this);
							return base.MemberwiseClone();
						}
						
						public override System.String ToString()
						{
							return this.GetType().FullName + '@' + StringSupport.ToHexString((System.Int32) (RuntimeSupport.GetHashCode(this) >= 0?RuntimeSupport.GetHashCode(this):(RuntimeSupport.GetHashCode(this) + 0x100000000L)));
						}

						public class AnonymousClassTaskListener : TaskListener
						{
							private AutoRefresh enclosingInstanceRef;
							public AnonymousClassTaskListener(AutoRefresh enclosingInstance)
							{
								enclosingInstanceRef = enclosingInstance;
							}
							
							public virtual void  taskStarted()
							{
							}
							
							/// <summary>
							/// Refreshes after each finished task, with a component refresh when
							/// isRefreshRequired asked for one, then clears the request.
							/// </summary>
							public virtual void  taskCompleted()
							{
								enclosingInstanceRef.m_context.executeRefresh(enclosingInstanceRef.m_doComponentRefresh);
								enclosingInstanceRef.m_doComponentRefresh = false;
							}
						}
						public class AnonymousClassMPXStatusListener : com.tormelin.events.MPXStatusListener
						{
							private AutoRefresh enclosingInstanceRef;
							public AnonymousClassMPXStatusListener(AutoRefresh enclosingInstance)
							{
								enclosingInstanceRef = enclosingInstance;
							}
							
							/// <summary>
							/// Switches to push only for the registered view's server, and only
							/// when the push option is on.
							/// </summary>
							public virtual void  online(com.tormelin.events.MPXStatusEvent event_Renamed)
							{
								if (enclosingInstanceRef.m_registeredView != null && event_Renamed.getServer() == enclosingInstanceRef.m_registeredView.getServer() && enclosingInstanceRef.m_optionMPX)
								{
									enclosingInstanceRef.m_mpxEnabled = true;
									enclosingInstanceRef.m_autoEnabled = false;
									enclosingInstanceRef.resetRefreshThread();
									enclosingInstanceRef.m_context.updateStatusBar();
								}
							}
							
							/// <summary>
							/// Falls back to the timed option only when push is currently on for
							/// the registered view's server.
							/// </summary>
							public virtual void  offline(com.tormelin.events.MPXStatusEvent event_Renamed)
							{
								if (enclosingInstanceRef.m_registeredView != null && event_Renamed.getServer() == enclosingInstanceRef.m_registeredView.getServer() && enclosingInstanceRef.m_mpxEnabled)
								{
									enclosingInstanceRef.m_mpxEnabled = false;
									enclosingInstanceRef.m_autoEnabled = enclosingInstanceRef.m_optionAuto;
									enclosingInstanceRef.resetRefreshThread();
									enclosingInstanceRef.m_context.updateStatusBar();
								}
							}
							
							public virtual void  enabled(com.tormelin.events.MPXStatusEvent e)
							{
							}
							
							public virtual void  disabled(com.tormelin.events.MPXStatusEvent e)
							{
							}
							
							public virtual void  exception(com.tormelin.events.MPXStatusEvent e)
							{
							}
						}
						public partial class AnonymousClassRunnable : java.lang.Runnable
						{
							private AutoRefresh enclosingInstanceRef;
							public AnonymousClassRunnable(AutoRefresh enclosingInstance)
							{
								enclosingInstanceRef = enclosingInstance;
							}
							
							/// <summary>
							/// The refresh thread. With push refresh on, it asks every minimum delay whether the
							/// view needs a refresh and has one done on the window's thread when it does. With
							/// timed refresh on, the window is refreshed each interval. Otherwise it waits until
							/// the mode changes; a mode change (m_reset) starts the wait again.
							/// </summary>
							public virtual void  run()
							{
								AutoRefresh owner = enclosingInstanceRef;
								while (true)
								{
									// The mode is sampled once per round. A change during the wait
									// arrives through m_reset, which skips this round, so the
									// sample is never acted on once it is stale.
									bool mpx = owner.m_mpxEnabled;
									bool auto = owner.m_autoEnabled;
									int wait = System.Threading.Timeout.Infinite;
									// Seconds to milliseconds, with a floor of 1: m_min 10 gives
									// 10,000 ms, and 0 gives 1,000 ms. A timed interval of 10
									// gives 600,000 ms.
									if (mpx)
										wait = System.Math.Max(owner.m_min, 1) * 1000;
									else if (auto)
										wait = System.Math.Max(owner.m_autoVal, 1) * 60 * 1000;
									bool reset;
									lock (owner.m_sync)
									{
										// A reset that is already pending skips the wait, so a
										// pulse sent before this thread reached Wait still takes
										// effect.
										if (!owner.m_reset)
											System.Threading.Monitor.Wait(owner.m_sync, wait);
									}
									lock (owner)
									{
										reset = owner.m_reset;
										owner.m_reset = false;
									}
									// The wait was cut short by a mode change, so the loop starts
									// over and recomputes the wait without refreshing.
									if (reset)
										continue;
									// Any exception from the check or the hand-off is caught
									// below, so the loop keeps running.
									try
									{
										// A one-element array lets the runnables pass the flag
										// back.
										bool[] refreshRequired = new bool[]{false};
										if (mpx)
										{
											// The check runs directly on this background thread;
											// only the refresh itself goes through runTask.
											new AnonymousClassRunnable1(this, refreshRequired).run();
											if (refreshRequired[0])
											{
												// The flag is cleared before the task is handed
												// over, so it stays false until a refresh actually
												// runs or is queued.
												bool firstMPXRefresh = owner.m_doFirstMPXRefresh;
												owner.m_doFirstMPXRefresh = false;
												owner.m_context.runTask(new AnonymousClassRunnable2(this, firstMPXRefresh, refreshRequired));
											}
										}
										else if (auto)
											owner.m_context.runTask(new AnonymousClassRunnable2(this, false, refreshRequired));
									}
									catch (System.Exception)
									{
									}
								}
							}
							
							public class AnonymousClassRunnable1 : java.lang.Runnable
							{
								public AnonymousClassRunnable1(AnonymousClassRunnable enclosingInstance, bool[] refreshRequired)
								{
									this.enclosingInstance = enclosingInstance;
									this.refreshRequired = refreshRequired;
								}
								private AnonymousClassRunnable enclosingInstance;
								public readonly bool[] refreshRequired;
								
								public virtual void  run()
								{
									refreshRequired[0] = enclosingInstance.enclosingInstanceRef.isRefreshRequired();
								}
							}
							public class AnonymousClassRunnable2 : java.lang.Runnable
							{
								public AnonymousClassRunnable2(AnonymousClassRunnable enclosingInstance, bool firstMPXRefresh, bool[] refreshRequired)
								{
									this.enclosingInstance = enclosingInstance;
									this.firstMPXRefresh = firstMPXRefresh;
									this.refreshRequired = refreshRequired;
								}
								private AnonymousClassRunnable enclosingInstance;
								public readonly bool[] refreshRequired;
								public readonly bool firstMPXRefresh;
								
								/// <summary>
								/// When no task is running, this refreshes now and sets
								/// m_doFirstMPXRefresh again. When a task is running, it queues one
								/// refresh only if firstMPXRefresh was true; later ones are dropped
								/// until a refresh runs.
								/// </summary>
								public virtual void  run()
								{
									if (!enclosingInstance.enclosingInstanceRef.m_context.isRunningTask())
									{
										enclosingInstance.enclosingInstanceRef.m_context.executeRefresh(enclosingInstance.enclosingInstanceRef.m_doComponentRefresh);
										enclosingInstance.enclosingInstanceRef.m_doComponentRefresh = false;
										enclosingInstance.enclosingInstanceRef.m_doFirstMPXRefresh = true;
									}
									else if (firstMPXRefresh)
									{
										enclosingInstance.enclosingInstanceRef.m_context.queueRefresh();
										enclosingInstance.enclosingInstanceRef.m_doFirstMPXRefresh = true;
									}
									refreshRequired[0] = true;
								}
							}
						}
					}
				}
			}
		}
	}
}
