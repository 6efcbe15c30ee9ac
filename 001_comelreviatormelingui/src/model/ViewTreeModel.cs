/*
 * Builds a tree of views in which each node's children are the views derived from it. TreeBuilder
 * creates the nodes and links them, so this class decides only the shape of the tree. The tree is
 * built depth-first and the root node is returned.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class ViewTreeModel
    {
        public ViewTreeModel()
        {
            return;
        }

        public virtual object buildTree(com.tormelin.View view, TreeBuilder builder)
        {
            return this.buildTree(view, null, builder);
        }

        /// <summary>
        /// Only the outermost call creates the root. Each recursive call gets the node already
        /// created for its view, creates a child for each derived view, attaches it and then
        /// descends into it, so children are attached in getDerivedViews order.
        /// </summary>
        private object buildTree(com.tormelin.View view, object root, TreeBuilder builder)
        {
            bool flag = root == null;
            if (flag)
            {
                root = builder.createNode(view);
            }
            View[] derivedViews = view.getDerivedViews();
            for (int i = 0; i < derivedViews.Length; i++)
            {
                object obj2 = builder.createNode(derivedViews[i]);
                builder.addChild(root, obj2);
                this.buildTree(derivedViews[i], obj2, builder);
            }
            return root;
        }

        [JavaFlags(4227077)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
