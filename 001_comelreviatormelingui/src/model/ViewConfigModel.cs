using System;
using java.util;
using java.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.view;
namespace com.elrevia.tormelin.gui.model
{

#region Imports
using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
using Label = com.tormelin.Label;
using List = java.awt.List;
using PromotionModel = com.tormelin.PromotionModel;
using PromotionState = com.tormelin.PromotionState;
using Server = com.tormelin.Server;
using Item = com.tormelin.Item;
using Permission = com.tormelin.Permission;
using User = com.tormelin.User;
using Property = com.tormelin.Property;
using com.tormelin.util;
using com.elrevia.tormelin.gui.view;
using View = com.tormelin.View;
using DateTime = com.tormelin.util.DateTime;
using SortCompare = com.tormelin.util.SortCompare;
using ViewConfiguration = com.tormelin.ViewConfiguration;
#endregion

/// <summary>
/// Holds the current view and its chosen configuration (tip, label, promotion state or date) and
/// tells listeners about changes. Listeners are called synchronously, in the order they were added.
/// </summary>
public class ViewConfigModel
{
   public ViewConfigModel()
   {
      m_labelCache = null;
      m_view = null;
      m_includeRev = false;
      m_cachedConfig = null;
      m_viewConfig = null;
      m_listeners = new Vector();
      serverTipConfig = true;
      //By default, we'll work in tip mode.
      m_viewConfig = ViewConfiguration.createTip();
      return ;
   }

   /// <summary> Format the specified promotion state</summary>
   /// <param name="state">( the promotion state to format
   /// </param>
   /// <returns> the state's display name
   /// 
   /// </returns>
   public virtual string formatPromotionState(PromotionState state)
   {
      return state.getName();
   }

   /// <summary> Format the specified label</summary>
   /// <param name="label">( the label to format
   /// </param>
   /// <returns> the label's display name
   /// 
   /// </returns>
   public virtual string formatLabel(Label label)
   {
      return label.getName();
   }

   /// <summary> Sort the specified Labels by time</summary>
   /// <param name="labels">( the Label array to sort
   /// </param>
   public virtual void  sortLabelsByTime(Label[] labels)
   {
      // When sorting by label name is turned on, the array is left as it is, so it keeps the order
      // from getSortedViewLabels.
      if (!SDKDisplayNames.getSortByLabelNameOption())
         com.tormelin.util.QuickSort.sortArray(labels, new ViewConfigModel.LabelTimeComparer(this));
      return ;
   }

   /// <summary> Sort the specified PromotionStates</summary>
   /// <param name="states">( the PromotionState array to sort
   /// </param>
   public virtual void  sortPromotionStates(com.tormelin.PromotionState[] states)
   {
      L10N.sort(states, new ViewConfigModel.PromotionStateView(this));
      return ;
   }

   /// <summary> Adds a listener notified when the model is changed.
   /// 
   /// </summary>
   public virtual void addViewConfigModelListener(ViewConfigModelListener l)
   {
      m_listeners.addElement(l);
      return ;
   }

   /// <summary> Removes a listener notified when the model is changed.
   /// 
   /// </summary>
   public virtual void removeViewConfigModelListener(ViewConfigModelListener l)
   {
      m_listeners.removeElement(l);
      return ;
   }

   /// <summary> Returns true if this model allows revision labels
   /// 
   /// </summary>
   public virtual bool getIncludeRevisions()
   {
      return m_includeRev;
   }


   /// <summary> Set whether or not the model allows revision labels
   /// 
   /// </summary>
   public virtual void setIncludeRevisions(bool val)
   {
      m_includeRev = val;
      return ;
   }

   /// <summary> Set the view</summary>
   /// <param name="view">( the new view
   /// 
   /// </param>
   public virtual void setView(View view)
   {
      // Setting a new view drops the label cache so the next read loads that view's labels; the
      // configuration itself is left as it is.
      m_view = view;
      m_labelCache = null;
      fireViewChanged(view);
      return ;
   }

   /// <summary> Gets all allowable labels.</summary>
   /// <returns> the possible labels
   /// 
   /// </returns>
   public virtual Label[] getAllowableLabels()
   {
      Vector labels;
      int i;
      Label lbl;
      Label[] protector;
      int newSize;
      // Labels are loaded lazily and cached. With no view, an empty array is returned and nothing
      // is cached.
      if (m_labelCache == null)
         if (m_view != null)
            m_labelCache = SDKDisplayNames.getSortedViewLabels(m_view, 2);
         else
            return new Label[0];
      labels = new Vector();
      for (i = 0; i < m_labelCache.Length; i++)
      {
         lbl = m_labelCache[i];
         //We don't work with deleted labels.
         if (!lbl.isDeleted()){
            //Check if it's a revision label, 
            if (lbl.isRevisionLabel() && m_includeRev ||!lbl.isRevisionLabel())
            {
               if (lbl.getID() >= 0)
                  labels.addElement(lbl);
            }
         }
      }
      newSize = labels.size();
      protector = new Label[newSize];
      labels.copyInto(protector);
      return protector;
   }

   /// <summary> Refresh the ViewConfigModel from the server</summary>
   public virtual void refresh()
   {
      if (m_view != null)
      {
         //Refresh the promotion model
         m_view.refreshPromotionModel();
         //Refresh the cached labels
         m_labelCache = SDKDisplayNames.getSortedViewLabels(m_view, 2);
      }
   }

   /// <summary> Gets all allowable promotion states.</summary>
   /// <returns> the possible states
   /// 
   /// </returns>
   public virtual com.tormelin.PromotionState[] getAllowablePromotionStates()
   {
      // With no view, or a disconnected server, the result is an empty array, so callers never
      // have to check for null.
      if (m_view != null && m_view.getServer().isConnected())
         return m_view.getPromotionModel().getPromotionStates();
      else
         return new com.tormelin.PromotionState[0];
   }

   /// <summary> Returns the current view</summary>
   /// <returns> the current view
   /// 
   /// </returns>
   public virtual View getView()
   {
      return m_view;
   }

   /// <summary> Sets the model to use the designated ViewConfiguration object</summary>
   /// <param name="configuration">( the ViewConfiguration to use
   /// 
   /// </param>
   public virtual void setViewConfiguration(ViewConfiguration configuration)
   {
      // Setting an explicit configuration clears any cached selection, so getViewConfiguration
      // returns this one until a set*Configuration call replaces it.
      if (configuration == null)
         m_viewConfig = ViewConfiguration.createTip();
      else
         m_viewConfig = configuration;
      m_cachedConfig = null;
      fireViewConfigurationChanged(m_viewConfig);
      return ;
   }

   /// <summary>
   /// The set*Configuration methods notify listeners only when the kind of configuration or its key
   /// value changes; choosing the same label ID, state ID or equal time again fires nothing.
   /// </summary>
   public virtual void setTipConfiguration()
   {
      if (m_cachedConfig == null || !m_cachedConfig.isTip())
      {
         m_cachedConfig = ViewConfiguration.createTip();
         fireViewConfigurationChanged(m_cachedConfig);
      }
      return ;
   }

   public virtual void setLabelConfiguration(Label lbl)
   {
      if (m_cachedConfig == null || !m_cachedConfig.isLabelBased())
      {
         m_cachedConfig = ViewConfiguration.createFrom(lbl);
         fireViewConfigurationChanged(m_cachedConfig);
      }
      else if (m_cachedConfig.getLabel().getID() != lbl.getID())
      {
         m_cachedConfig = ViewConfiguration.createFrom(lbl);
         fireViewConfigurationChanged(m_cachedConfig);
      }
      return ;
   }

   public virtual void setPromotionConfiguration(com.tormelin.PromotionState state)
   {
      if (m_cachedConfig == null || !m_cachedConfig.isPromotionStateBased())
      {
         m_cachedConfig = ViewConfiguration.createFrom(state);
         fireViewConfigurationChanged(m_cachedConfig);
      }
      else if (m_cachedConfig.getPromotionState().getID() != state.getID())
      {
         m_cachedConfig = ViewConfiguration.createFrom(state);
         fireViewConfigurationChanged(m_cachedConfig);
      }
      return ;
   }

   public virtual void setDateConfiguration(DateTime date)
   {
      if (m_cachedConfig == null || !m_cachedConfig.isTimeBased())
      {
         m_cachedConfig = ViewConfiguration.createFrom(date);
         fireViewConfigurationChanged(m_cachedConfig);
      }
      else if (!m_cachedConfig.getTime().Equals(date))
      {
         m_cachedConfig = ViewConfiguration.createFrom(date);
         fireViewConfigurationChanged(m_cachedConfig);
      }
      return ;
   }

   /// <summary> Notifies all listeners of a changed Configuration</summary>
   public virtual void fireViewConfigurationChanged(ViewConfiguration vc)
   {
      // size() is read on every pass, so a listener that adds another listener during the callback
      // also gets that listener called in the same loop.
      for (int i = 0; i < m_listeners.size(); i++)
      {
         ViewConfigModelListener l = (ViewConfigModelListener) m_listeners.elementAt(i);
         l.configChanged(vc);
      }
      return ;
   }

   public virtual void fireViewChanged(View v)
   {
      for (int i = 0; i < m_listeners.size(); i++)
      {
         ViewConfigModelListener l = (ViewConfigModelListener) m_listeners.elementAt(i);
         l.viewChanged(v);
      }
      return ;
   }

   /// <summary>
   /// A cached selection made through the set*Configuration methods takes priority over the
   /// explicitly set configuration.
   /// </summary>
   public virtual ViewConfiguration getViewConfiguration()
   {
      if (m_cachedConfig != null)
         return m_cachedConfig;
      return m_viewConfig;
   }

   public virtual bool isServerTipConfig()
   {
      return serverTipConfig;
   }

   public virtual void setCurrentServerConfiguration()
   {
      serverTipConfig = true;
      // This needs a view set first, since getView() is dereferenced. Taking the server's current
      // time turns it into a date-based configuration.
      setDateConfiguration(getView().getServer().getCurrentTime());
      return ;
   }

   public virtual void setServerTipConfiguration(bool enabled)
   {
      serverTipConfig = enabled;
      return ;
   }
   private Label[] m_labelCache;
   private View m_view;
   private bool m_includeRev;
   private ViewConfiguration m_cachedConfig;
   private ViewConfiguration m_viewConfig;
   private Vector m_listeners;
   private bool serverTipConfig; //indicates whether the server or the client should determine the tip

   #region Classes

   public class LabelTimeComparer : SortCompare
   {
      /// <summary>
      /// The sort is newest first: an earlier left time returns 1. View labels use their own time
      /// and revision labels use their revision time.
      /// </summary>
      public virtual int compare(object a, object b)
      {
         Label l = (Label) a;
         Label r = (Label) b;
         double ltime;
         double rtime;
         if (l.isViewLabel())
            ltime = l.getTime().toOATime();
         else
            ltime = l.getRevisionTime().toOATime();

         if (r.isViewLabel())
            rtime = r.getTime().toOATime();
         else
            rtime = r.getRevisionTime().toOATime();

         if (ltime < rtime)
            return 1;
         if (ltime == rtime)
            return 0;
         return -1;
      }

      public LabelTimeComparer(ViewConfigModel model)
      {
         this.m_model = model;
      }

      private ViewConfigModel m_model;
   }

   public class PromotionStateView : StringView
   {
      public virtual string getText(object o)
      {
         return m_model.formatPromotionState((PromotionState) o);
      }

      public PromotionStateView(ViewConfigModel model)
      {
         this.m_model = model;
      }

      private ViewConfigModel m_model;
   }
   #endregion
}
}
