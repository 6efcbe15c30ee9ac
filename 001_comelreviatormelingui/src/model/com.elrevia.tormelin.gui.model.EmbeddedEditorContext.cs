/*
 * Declares how a host drives embedded editors. Operations are named by string IDs, which
 * executeOperation runs and isEnabled checks, and six such ID constants are defined. canFrameClose
 * answers with a String rather than a bool. Other members toggle editor use, globally or per Type,
 * show the pane or go full screen, and check, save or close dirty editors. editItems opens an
 * IViewMembers list from a first index with selection and read-only flags, and isOpenEditor checks
 * one ViewMember.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface EmbeddedEditorContext
    {
        
        public const System.String COMPARE_PROPERTIES_ID = "tormelin.embeddededitor.compareproperties";
        public const System.String CLOSE_ALL_ID = "tormelin.embeddededitor.closeall";
        public const System.String OK_ID = "tormelin.embeddededitor.ok";
        public const System.String CANCEL_ID = "tormelin.embeddededitor.cancel";
        public const System.String APPLY_ID = "tormelin.embeddededitor.apply";
        public const System.String RESET_ID = "tormelin.embeddededitor.reset";
        
        void  executeOperation(System.String id);
        
        bool isEnabled(System.String id);
        
        System.String canFrameClose();
        
        bool useEditor();
        
        bool useEditor(com.tormelin.Type type);
        
        void  setUseEditor(bool useEmbeddedEditor);
        
        void  toggleFullScreen();
        
        void  showPane(bool show);
        
        bool isShowing();
        
        bool hasEditors();
        
        bool hasDirtyEditors();
        
        bool saveDirtyEditors();
        
        void  closeAllEditors();
        
        bool editItems(IViewMembers list, int firstItemIndex, bool singleSelect, bool forceReadOnly);
        
        bool isOpenEditor(ViewMember sbItem);
    }
}
