/*
 * Backs a combo-box property editor whose values are view IDs taken from a supplied array of
 * views, and whose display text is the matching view's name. cacheType fetches the server's VIEW
 * type only while m_type is null, so after the first fetch setServer does not replace it. The
 * server and views must be set before values or display text are asked for, because both paths
 * read them without null checks.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class ViewPropertyEditorModel : ComboPropertyEditorModel
    {
        private com.tormelin.Type m_type;

        private View[] m_views;

        private Server m_server;

        public ViewPropertyEditorModel()
        {
            this.m_type = null;
            this.m_views = null;
            this.m_server = null;
        }

        public ViewPropertyEditorModel(Server server, View[] vws, int initialValue) : base(initialValue, false)
        {
            this.m_type = null;
            this.m_views = null;
            this.m_server = null;
            this.m_server = server;
            this.m_views = vws;
            this.cacheType();
        }

        public virtual void setServer(Server server)
        {
            this.m_server = server;
            this.cacheType();
        }

        public override int[] getAllPossibleValues()
        {
            int num = this.m_views.Length;
            int[] array = new int[num];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = this.m_views[i].getID();
            }
            // The IDs keep the order of m_views and are then passed through the base addIfNeeded
            // together with the initial value.
            return addIfNeeded(array, getInitialValue());
        }

        [JavaFlags(4)]
        public override string getValueDisplay(int value)
        {
            this.cacheType();
            int num = this.m_views.Length;
            for (int i = 0; i < num; i++)
            {
                bool flag = value == this.m_views[i].getID();
                if (flag)
                {
                    return this.m_views[i].getName();
                }
            }
            return "";
        }

        private void cacheType()
        {
            bool flag = this.m_type == null;
            if (flag)
            {
                this.m_type = this.m_server.getTypes().VIEW;
            }
        }
    }
}
