/*
 * Declares what a refresh driver needs from its host. It covers adding and removing task
 * listeners, running a Runnable and asking whether a task runs, and executing, queuing or checking
 * a refresh. Per Type, it offers folder, filter, query, scope and property lookups, with
 * getProperties paired with setProperties, plus a deferred refresh, status bar updates and the
 * current view and type.
 */
using System;
using java.lang;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface AutoRefreshContext
    {
        void  addTaskListener(TaskListener l);
        
        void  removeTaskListener(TaskListener l);
        
        void  executeRefresh(bool componentRefresh);
        
        com.tormelin.View getCurrentView();
        
        com.tormelin.Type getCurrentType();
        
        com.tormelin.Folder getFolderForType(com.tormelin.Type type);
        
        Filter getFilterForType(com.tormelin.Type type);
        
        Query getQueryForType(com.tormelin.Type Type);
        
        bool isFullScopeForType(com.tormelin.Type type);
        
        void  updateStatusBar();
        
        void  setDeferredRefresh(com.tormelin.Type type);
        
        bool isRunningTask();
        
        void  runTask(Runnable runner);
        
        void  queueRefresh();
        
        bool isRefreshQueued();
        
        PropertyCollection getProperties(com.tormelin.Type t);

        void  setProperties(com.tormelin.Type t, PropertyCollection pc);
    }
}
