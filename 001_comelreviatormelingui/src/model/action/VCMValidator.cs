/*
 * Decides which roles (source, target, or both) the current view may play for each merge type.
 * init stores the view and options and precomputes flags from the view's accessible derived views
 * and its parent. The isXxxOptionValid methods combine those flags with rules for each type, and
 * getDefaultOptionSelection turns them into one of the SOURCE, TARGET or SOURCE_AND_TARGET codes.
 * When the options are scoped to process items, the PROMOTE and REBASE target checks also require
 * a child or the parent to hold a share of those items, found through getCommonViews. The
 * parameterless constructor sets no view or options, so init must run before any query that reads
 * them.
 */
using System;
using java.util;
using View=com.tormelin.View;
using ViewMember=com.tormelin.ViewMember;
using Share=com.tormelin.Share;
using MergeType = com.tormelin.viewcomparemerge.MergeType;

namespace com.elrevia.tormelin.gui.model.action
{
    public class VCMValidator
    {
        /// <summary>
        /// Codes returned by getDefaultOptionSelection; SOURCE_AND_TARGET is returned only for
        /// COMPARE.
        /// </summary>
        public const int SOURCE = 1;
        public const int TARGET = 2;
        public const int SOURCE_AND_TARGET = 3;

        /// <summary>
        /// Precomputed by init and false until it runs. ng becomes true when init finds any
        /// accessible derived view, and nh when the parent exists and is accessible.
        /// </summary>
        private bool currentTargetable = false;
        private bool childTargetable = false;
        private bool parentTargetable = false;
        private bool ng = false;
        private bool nh = false;

        private bool sourceAndTargetArePredefined = false;
        private VCMOptions options;
        private View view;
        /// <summary>
        /// Rebuilt from scratch on every getCommonViews call, so it holds only the latest result;
        /// it is null until the first call.
        /// </summary>
        private java.util.List cachedCommonViews;

        public VCMValidator(View view, VCMOptions options, bool sourceAndTargetArePredefined)
        {
            this.cachedCommonViews = null;
            init(view, options, sourceAndTargetArePredefined);
        }

        public virtual void init(View view, VCMOptions options, bool sourceAndTargetArePredefined)
        {
            this.view = view;
            this.options = options;
            this.sourceAndTargetArePredefined = sourceAndTargetArePredefined;
            // The current view can be a target only if it is writable and the options have no
            // change-package item type.
            this.currentTargetable = isWritable(view) && !options.hasChangePackageItemType() ? true : false == true;

            com.tormelin.View[] derivedViews = view.getDerivedViews();

            // ng is set at the first accessible derived view. The loop stops at the first
            // accessible child that is also writable, so childTargetable means at least one such
            // child exists. Inaccessible children are ignored entirely.
            for (int i = 0; i < derivedViews.Length; i++)
            {
                View child = derivedViews[i];

                if (child.isAccessible())
                {
                    this.ng = true;

                    if (isWritable(child))
                    {
                        this.childTargetable = true;
                        break;
                    }
                }
            }

            View parent = view.getParentView();

            // An inaccessible parent counts as no parent, so nh and parentTargetable both stay
            // false.
            if (parent != null && parent.isAccessible())
            {
                this.nh = true;
                this.parentTargetable = isWritable(parent);
            }
        }
        /// <summary>
        /// Leaves view and options null; init must be called before any method that reads them.
        /// </summary>
        public VCMValidator()
        {
            this.cachedCommonViews = null;
        }
        /// <summary>
        /// Example: a reference view that is not read-only is still not writable.
        /// </summary>
        public virtual bool isWritable(View view)
        {
            return !(view.isReadOnly() || view.isReference());
        }

        /// <summary>
        /// True if the view can take at least one of the three roles for the type.
        /// </summary>
        public virtual bool isValidForType(MergeType type)
        {
            return isTargetOptionValid(type) || isSourceOptionValid(type) || isSourceAndTargetOptionValid(type);
        }

        /// <summary>
        /// True when the options are not full scope and at least one type-scope entry is a process
        /// item type. The local named fullScope holds the negated isFullScope value.
        /// </summary>
        public virtual bool isProcessScoped()
        {
            bool fullScope = !this.options.isFullScope();
            bool containsProcessItem = false;

            for (int i = 0; i < this.options.getTypeScope().Length; i++)
            {
                if (this.options.getTypeScope()[i] is VCMOptions.ProcessItemType)
                {
                    containsProcessItem = true;
                    break;
                }
            }

            return fullScope && containsProcessItem;

        }

        /// <summary>
        /// Predefined source and target rule out this choice. PROMOTE needs an accessible child, an
        /// accessible non-reference child and, under process scope, a child holding a share. REBASE
        /// needs an accessible parent, a non-reference current view and, under process scope, a
        /// parent holding a share. Types that pass these checks, and any unlisted type, fall
        /// through to currentTargetable. COMPARE and REPLICATE only need a parent or a child.
        /// </summary>
        public virtual bool isTargetOptionValid(MergeType type)
        {
            if (this.sourceAndTargetArePredefined)
            {
                return false;
            }

            if ( type == MergeType.PROMOTE )
            {
                if (!this.ng)
                {
                    return false;
                }

                if (!hasNonReferenceChildren(this.view))
                {
                    return false;
                }

                if (isProcessScoped() && !childrenContainsShare(this.view))
                {
                    return false;
                }
            }
            else if (type == MergeType.REBASE)
            {
                if (!this.nh)
                {
                    return false;
                }

                if (this.view.isReference())
                {
                    return false;
                }

                if (isProcessScoped() && !parentContainsShare(this.view))
                {
                    return false;
                }
            }
            else if (type == MergeType.COMPARE || type == MergeType.REPLICATE) 
            {
                return this.nh || this.ng ? true: false == true ;
            }

            return this.currentTargetable;
        }

        /// <summary>
        /// Only COMPARE allows the combined role; the predefined flag is not checked here.
        /// </summary>
        public virtual bool isSourceAndTargetOptionValid(MergeType type)
        {
            return type == MergeType.COMPARE? true: false == true;
        }

        public virtual bool isTargetSelectionRequired(MergeType type)
        {
            return type == MergeType.REBASE || type == MergeType.REPLICATE? true: false == true;
        }

        public virtual bool isSourceSelectionRequired(MergeType type)
        {
            return type == MergeType.PROMOTE || type == MergeType.REPLICATE ? true: false == true;
        }

        /// <summary>
        /// PROMOTE as source needs a non-reference view and a writable parent. REBASE as source
        /// needs an accessible non-reference child plus childTargetable. Any type other than the
        /// four listed is valid.
        /// </summary>
        public virtual bool isSourceOptionValid(MergeType type)
        {
            if (this.sourceAndTargetArePredefined)
            {
                return false;
            }

            if ( type == MergeType.PROMOTE)
            {
                if ( this.view.isReference() )
                    return false;
                else
                    return this.parentTargetable;
            }
            
            if ( type == MergeType.REBASE )
            {
                if ( !hasNonReferenceChildren( this.view ) )
                    return false;
                else
                    return this.childTargetable;

            }
            
            if ( type == MergeType.COMPARE || type == MergeType.REPLICATE )
            {
                return this.nh || this.ng ? true: false == true;
            }

            return true;
        }

        /// <summary>
        /// Example: PROMOTE on a reference view makes isSourceOptionValid false, so TARGET is
        /// returned. For REBASE with predefined roles where the options' source is this view,
        /// SOURCE wins before validity is checked; otherwise TARGET is preferred when it is valid.
        /// Unlisted types default to SOURCE.
        /// </summary>
        public virtual int getDefaultOptionSelection(MergeType type)
        {
            if (type.Equals(MergeType.PROMOTE))
            {
                return !isSourceOptionValid(type) ? TARGET : SOURCE;
            }
            else if (type.Equals(MergeType.REBASE))
            {
                if (this.sourceAndTargetArePredefined && this.options.source != null && this.options.source.Equals(this.view))
                {
                    return SOURCE;
                }
                return !isTargetOptionValid(type) ? SOURCE : TARGET;
            }
            else if (type.Equals(MergeType.REPLICATE))
            {
                return SOURCE;
            }
            else if (type.Equals(MergeType.COMPARE))
            {
                return SOURCE_AND_TARGET;
            }

            return SOURCE;
        }

        /// <summary>
        /// Skips inaccessible children and returns true at the first accessible child that is not a
        /// reference.
        /// </summary>
        private bool hasNonReferenceChildren(View view)
        {
            View[] children = view.getDerivedViews();

            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].isAccessible())
                {
                    if (!children[i].isReference())
                        return true;
                }
            }

            return false;
        }

        public virtual bool childrenContainsShare(View view)
        {
            return findChildrenWithShare(view).size() > 0 ? true:false == true;
        }

        /// <summary>
        /// Checks the parent of the given view against the views that hold shares of the scoped
        /// process items.
        /// </summary>
        public virtual bool parentContainsShare(View view)
        {
            return this.getCommonViews().contains(view.getParentView());
        }
        /// <summary>
        /// Adds the view of each share of the member, skipping views already in the list so each
        /// view appears once.
        /// </summary>
        private void addViewsItemAppearsIn(java.util.List views, ViewMember member)
        {
            Share[] allShares = member.getAllShares();
            
            for ( int i = 0; i < allShares.Length; i++ )
            {
                Share share = allShares[i];
                View view = share.getView();

                if (!views.contains(view))
                {
                    views.add(view);
                }
            }
        }

        /// <summary>
        /// Collects, without duplicates, every view in which any item of any process item type in
        /// the type scope has a share.
        /// </summary>
        private java.util.List getCommonViews()
        {
            this.cachedCommonViews = new java.util.ArrayList();

            for (int i = 0; i < this.options.typeScope.Length; i++)
            {
                VCMOptions.ItemType type = this.options.typeScope[i];

                if (type is VCMOptions.ProcessItemType)
                {
                    com.elrevia.tormelin.gui.model.IViewMembers members = ((VCMOptions.ProcessItemType) type).m_items;

                    for (int j = 0; j < members.size(); j++)
                    {
                        this.addViewsItemAppearsIn(this.cachedCommonViews, members.getAt(j));
                    }
                }
            }

            return this.cachedCommonViews;
        }

        /// <summary>
        /// Keeps the derived views of parent that appear among the common views, in derived-view
        /// order.
        /// </summary>
        private java.util.List findChildrenWithShare(View parent)
        {
            java.util.List commonViews = this.getCommonViews();
            com.tormelin.View[] derivedViews = parent.getDerivedViews();

            java.util.List views = new java.util.ArrayList();

            for ( int i = 0; i < derivedViews.Length; i++ )
            {
                View child = derivedViews[i];

                if (commonViews.contains(child))
                    views.add(child);
            }

            return views;
        }

        /// <summary>
        /// hasChildren and hasParent expose the flags set by init, so they count only accessible
        /// views.
        /// </summary>
        public virtual bool hasChildren()
        {
            return this.ng;
        }

        public virtual bool isCurrentTargetable()
        {
            return this.currentTargetable;
        }

        public virtual bool isChildTargetable()
        {
            return this.childTargetable;
        }

        public virtual bool isParentTargetable()
        {
            return this.parentTargetable;
        }

        public virtual bool hasParent()
        {
            return this.nh;
        }
    }
}
