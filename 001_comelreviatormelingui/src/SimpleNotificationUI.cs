namespace com.elrevia.tormelin.gui
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.Drawing;
	using Component = System.ComponentModel.Component;
	using Image = System.Drawing.Image;
	using NotifyIcon = System.Windows.Forms.NotifyIcon;
	using com.elrevia.tormelin.gui.model;
	using com.elrevia.tormelin.gui.view;
	using com.tormelin;
	using com.tormelin.util;
	
	/// <summary> This is the default notification view for the application.  If developers
	/// utilize higher-level components such as AbstractMainFrame to build
	/// integrated applications, an abstract ssNotification object will be
	/// automatically constructed, the UI defaults to this component.  Users
	/// will be taken to the Notification Preferences Dialog where they
	/// can select this UI (if they wish to utilize desktop notification.
	/// 
	/// This class is designed to have no real dependencies on AbstractMainFrame--
	/// this means whe using SimpleNotificationUI outside of a modular program,
	/// a developer will need to integrate this object into their Model 
	/// and rely on SubscriptionModel and SubscriptionProfile directly 
	/// </summary>
	public class SimpleNotificationUI : NotificationUI
	{

	    private static readonly GUID CHANGEREQUEST;
	    private static readonly GUID TASK;
	    private static readonly GUID TOPIC;
		private static readonly GUID REQUIREMENT;
		
		/// <summary>
		/// The tray icon map runs both ways so a Click sender can be traced back to its type GUID.
		/// m_names holds the icon registered for each type GUID.
		/// </summary>
		private Hashtable m_guidToButton ;
		private Hashtable m_buttonToGUID ;
		private Hashtable m_names ;
		private Hashtable m_toolTips ;
		private Hashtable m_frames ;
		private NotificationItemsContext m_context = null;
		
		public SimpleNotificationUI()
		{
			m_guidToButton = new Hashtable();
			m_buttonToGUID = new Hashtable();
			m_names = new Hashtable();
			m_toolTips = new Hashtable();
			m_frames = new Hashtable();
		}

		//###########################################################################
		//NotificationUI API
		//###########################################################################
		
		/// <summary> Many views will need some type of context.  This context defines
		/// where collection information, connection information, and attributes
		/// exist.  The context can be null in which case only those GUIDs in
		/// the ObjectRef list will be notified in the UI.
		/// </summary>
		public virtual void  setNotificationItemsContext(NotificationItemsContext context)
		{
			m_context = context;
			// Frames already created get the new context too, so open windows follow the change.
			for (System.Collections.IEnumerator e = m_frames.Keys.GetEnumerator(); e.MoveNext(); )
			{
				NotificationFrame f = (NotificationFrame) m_frames[e.Current];
				f.setNotificationItemsContext(m_context);
			}
		}
		
		/// <summary> Returns the current context for this NotificationUI, if any.
		/// </summary>
		public virtual NotificationItemsContext getNotificationItemsContext()
		{
			return m_context;
		}
		
		/// <summary> This method is responsible for ensuring that an interface
		/// element displays if it is has not been displayed and that an
		/// active notification exists for it's display.
		/// </summary>
		public virtual void show(GUID componentGUID)
		{
			// Each type GUID has at most one tray icon, created on the first show.
			NotifyIcon button = (NotifyIcon) m_guidToButton[componentGUID];
			if (button == null)
			{
				//button does not exist, verify names are available before 
				//creating a button
				System.Object icon = m_names[componentGUID];
				System.Object toolTip = m_toolTips[componentGUID];
				// show does nothing for a GUID until register has stored both an icon and a
				// tooltip for it.
				if (icon != null && toolTip != null)
				{
					button = new NotifyIcon();
					Icon img = null;
					// If converting the image throws, the tray icon is still created, with no
					// image.
					try
					{
						// register stores an Image, but an Icon is also accepted as it is.
						img = icon as Icon;
						if (img == null)
							img = getIcon((Image) icon);
					}
					catch (Exception e)
					{
					}
					button.Icon = img;
					button.Text = (System.String) toolTip;
					m_guidToButton[componentGUID] = button;
					m_buttonToGUID[button] = componentGUID;
					button.Click += new System.EventHandler(btnClicked);
				}
			}
			// This also brings back an icon that hide made invisible, reusing the same NotifyIcon.
			if (button != null && !button.Visible)
			{
				button.Visible = true;
			}
		}
		
		/// <summary> This method is responsible for tell the object how to present
		/// the notification information about the following Types for
		/// the notification ui.  If Type is not registered with
		/// the UI, it will not show any notification information directly.
		/// </summary>
		public virtual void  register(com.tormelin.Type type)
		{
			//only register if name has not already been registered.
			GUID typeGUID = type.getComponentGUID();
			// Only the first registration of a GUID counts; later calls change nothing.
			if (m_names[typeGUID] == null)
			{
				System.String internalName = type.getName(); // use internal name for binary search in stock icons
				Image icon = null; // image for notification button
				IconInfo info = com.elrevia.tormelin.gui.view.ItemIcons.getStockTypeIcon(internalName); // only the handful of object types that TormeLin provides stock icons for
				// The stock icon comes first; when there is none, the custom type icon is used.
				if (info != null)
					icon = IconCache.getIcon(info);
				if (icon == null)
					icon = IconCache.getIcon(IconInfo.getCustomTypeIconInfo(type, false));

				System.String toolTip = Res.formatKey(ResIDs.NEW_CUSTOM_ITEMS, new System.Object[]{type.getDisplayName()});
				m_names[typeGUID] = icon;
				m_toolTips[typeGUID] = toolTip;
			}
		}

		/// <summary> Removes a visible interface from view.
		/// </summary>
		public virtual void  hide(GUID componentGUID)
		{
			// The tray icon stays in both maps for reuse. The frame is disposed and dropped, so
			// the next click builds a new one.
			System.Object o = m_guidToButton[componentGUID];
			if (o != null)
			{
				((NotifyIcon) o).Visible = false;
				NotificationFrame frame = getFrame(componentGUID);
				if (frame != null && !frame.IsDisposed)
				{
					if (frame.Visible)
						frame.Visible = false;
					frame.Dispose();
				}
				m_frames.Remove(componentGUID);
			}
		}
		
		/// <summary> Removes all visible interfaces from view.
		/// </summary>
		public virtual void  hideAll()
		{
			for (System.Collections.IEnumerator e = m_guidToButton.Keys.GetEnumerator(); e.MoveNext(); )
			{
				// Same steps as hide, applied to every tray icon; the icon maps are left intact.
				Object o = e.Current;
				NotifyIcon btn = (NotifyIcon)m_guidToButton[o];
				if (btn != null)
				{
					btn.Visible = false;
					NotificationFrame frame = getFrame((GUID)o);
					if (frame != null && !frame.IsDisposed)
					{
						if (frame.Visible)
							frame.Visible = false;
						frame.Dispose();
					}
					m_frames.Remove(o);
				}
			}
		}
		
		/// <summary> Refreshes the notification frame of the given component, if any.
		/// </summary>
		public virtual void  refresh(GUID componentGUID)
		{
			NotificationFrame frame = getFrame(componentGUID);
			// Does nothing for a type whose frame was never opened or was dropped by hide.
			if (frame != null)
				frame.refresh(false);
		}
		
		//###########################################################################
		//END NotificationUI API
		//###########################################################################
		
		
		//###########################################################
		// Private methods
		//###########################################################
		
		private void  btnClicked(System.Object sender, System.EventArgs e)
		{
			GUID guid = (GUID) m_buttonToGUID[sender];
			if (guid != null)
				showNotificationFrame(guid);
		}
		
		private void  showNotificationFrame(GUID componentGUID)
		{
			NotificationFrame frame = getFrame(componentGUID);
			// A frame that was closed has been disposed, so a new one is built, given the context
			// and GUID, and stored.
			if (frame == null || frame.IsDisposed)
			{
				frame = new NotificationFrame();
				frame.setNotificationItemsContext(m_context);
				frame.setComponentGUID(componentGUID);
				m_frames[componentGUID] = frame;
			}
			// Every click refreshes with true, for new frames and for reused ones.
			frame.refresh(true);

			if (!frame.Visible)
				frame.Show();
		}
		
		private Icon getIcon(Image image)
		{
			// cheap wrapper for the Icon class, the Icon class only
			// wraps bitmaps so all other sources must be converted to
			// a bitmap first.
			Bitmap bm = new Bitmap(image);
			// Icon wraps only a bitmap handle, so any Image is first copied into a Bitmap and its
			// HICON handed to Icon.FromHandle.
			IntPtr hIcon = bm.GetHicon();
			return Icon.FromHandle(hIcon);
		}
		
		private NotificationFrame getFrame(GUID component)
		{
			return (NotificationFrame) m_frames[component];
		}

	}
}
