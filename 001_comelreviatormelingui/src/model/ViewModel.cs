/*
 * Tracks one View for an editing screen. setView records the view's alternate path, default path
 * and status-method override, so that later calls can compare new choices against them and
 * restoreWorkstationValues can put them back. updateViewWorkstation either just computes the two
 * change flags (when doChange is false) or also applies and persists the choices through the
 * default client options; each persisting step reloads, sets and saves. updateOrRestoreValues runs
 * the applying form and then the property manager, and rolls back the workstation values if either
 * one throws. setView must be called before any other instance method, because m_view starts as
 * null.
 */
using System.IO;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class ViewModel
    {
        private View m_view;

        private StatusMethod m_wasStatusMethod;

        private string m_wasAltValue;

        private string m_wasDefaultValue;

        private bool m_viewPathChanged;

        private bool m_workstationChanged;

        public ViewModel()
        {
            this.m_view = null;
            this.m_wasAltValue = null;
            this.m_wasDefaultValue = null;
            this.m_viewPathChanged = false;
            this.m_workstationChanged = false;
        }

        /// <summary>
        /// Resets both change flags, so they describe changes made after this call.
        /// </summary>
        public virtual void setView(com.tormelin.View view)
        {
            this.m_view = view;
            this.m_wasAltValue = this.m_view.getAlternatePath();
            this.m_wasDefaultValue = this.m_view.getDefaultPath();
            this.m_wasStatusMethod = this.m_view.getStatusMethodOverride();
            this.m_viewPathChanged = false;
            this.m_workstationChanged = false;
        }

        public virtual com.tormelin.View getView()
        {
            return this.m_view;
        }

        public virtual void refreshView()
        {
            this.m_view.refresh();
        }

        public virtual bool getViewPathChanged()
        {
            return this.m_viewPathChanged;
        }

        public virtual bool getWorkstationChanged()
        {
            return this.m_workstationChanged;
        }

        /// <summary>
        /// Restores only the view object's values. Anything already saved to client options by
        /// changeStatusMethod or setAlternate is not written back here. The default path is
        /// restored through the root folder's default path fragment.
        /// </summary>
        public virtual void restoreWorkstationValues()
        {
            this.m_view.getRootFolder().setDefaultPathFragment(this.m_wasDefaultValue);
            this.m_view.setAlternatePath(this.m_wasAltValue);
            this.m_view.setStatusMethodOverride(this.m_wasStatusMethod);
            this.m_viewPathChanged = false;
            this.m_workstationChanged = false;
        }

        /// <summary>
        /// Both flags are cleared first, so after the call they reflect only this call's choices.
        /// With doChange false, nothing on the view or in the options changes, but the flags are
        /// still computed, which allows a check of what would change. The status method, when it
        /// differs, is the only input that marks the workstation changed before the path logic
        /// runs.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void updateViewWorkstation(StatusMethod method, bool isAlternate, string altPath, string defPath, bool doChange)
        {
            this.m_viewPathChanged = false;
            this.m_workstationChanged = false;
            if (doChange)
            {
                this.changeStatusMethod(method);
            }
            // This is the branch for a view that had an alternate path when setView was called.
            bool flag = this.m_wasAltValue != null;
            if (flag)
            {
                if (isAlternate)
                {
                    bool flag2 = !altPath.Equals(this.m_wasAltValue);
                    if (flag2)
                    {
                        bool flag3 = doChange;
                        if (flag3)
                        {
                            this.setAlternate(altPath, true);
                        }
                        this.m_workstationChanged = true;
                    }
                }
                else
                {
                    // Choosing the default path while an alternate path existed always counts as a
                    // workstation change, because the alternate path is switched off.
                    bool flag4 = doChange;
                    if (flag4)
                    {
                        this.setAlternate(null, false);
                    }
                    this.m_workstationChanged = true;
                    // This compares against the view's current default path, not the value
                    // captured by setView.
                    bool flag5 = !StringImpl.equals(this.m_view.getDefaultPath(), defPath);
                    if (flag5)
                    {
                        bool flag6 = doChange;
                        if (flag6)
                        {
                            this.m_view.setDefaultPath(defPath);
                        }
                        this.m_viewPathChanged = true;
                    }
                }
            }
            else
            {
                // With no earlier alternate path, choosing an alternate one is always a
                // workstation change, whatever altPath is.
                if (isAlternate)
                {
                    bool flag7 = doChange;
                    if (flag7)
                    {
                        this.setAlternate(altPath, true);
                    }
                    this.m_workstationChanged = true;
                }
                else
                {
                    // A new default path sets both flags in this branch, but only
                    // m_viewPathChanged in the branch above.
                    bool flag8 = !StringImpl.equals(defPath, this.m_view.getDefaultPath());
                    if (flag8)
                    {
                        bool flag9 = doChange;
                        if (flag9)
                        {
                            this.m_view.setDefaultPath(defPath);
                        }
                        this.m_viewPathChanged = true;
                        this.m_workstationChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the workstation settings and then the view's property changes through the
        /// manager. On a failure the workstation settings go back to their values from setView,
        /// and the failure is returned instead of thrown; null means everything was applied.
        /// </summary>
        public virtual java.lang.Exception updateOrRestoreValues(StatusMethod method, bool isAlternate, string altPath, string defPath, PropertiesManager manager)
        {
            try
            {
                this.updateViewWorkstation(method, isAlternate, altPath, defPath, true);
                manager.doUpdateOfValues(true);
                return null;
            }
            catch (System.Exception e)
            {
                // The view gets back its values from setView before the failure is returned.
                this.restoreWorkstationValues();
                java.lang.Throwable t = ThrowableWrapper.wrapThrowable(e);
                // Throwables that are not Exceptions are wrapped in a NestedException, so the
                // declared return type still holds.
                return (t is java.lang.Exception) ? (java.lang.Exception) t : new NestedException(t);
            }
        }

        [JavaThrownExceptions("1;java/io/IOException;")]
        private void changeStatusMethod(StatusMethod method)
        {
            // A null method is ignored. The comparison is by reference.
            bool flag = method != null && this.m_view.getStatusMethodOverride() != method;
            if (flag)
            {
                TormeLinClientOptions @default = TormeLinClientOptions.getDefault();
                @default.reloadIfNeeded();
                @default.setViewStatusMethodOverride(this.m_view, method);
                // Options are saved before the view is updated, so if save throws an IOException,
                // the view keeps its old override and the flag stays unset.
                @default.save();
                this.m_view.setStatusMethodOverride(method);
                this.m_workstationChanged = true;
            }
        }

        [JavaThrownExceptions("1;java/io/IOException;")]
        private void setAlternate(string alternate, bool enabled)
        {
            TormeLinClientOptions @default = TormeLinClientOptions.getDefault();
            @default.reloadIfNeeded();
            // The enabled flag is always persisted, but the path only when enabled. Disabling
            // clears the view's path and leaves any stored path in the options as it was.
            @default.setViewAlternatePathEnabled(this.m_view, enabled);
            bool flag = enabled;
            if (flag)
            {
                this.m_view.setAlternatePath(alternate);
                @default.setViewAlternatePath(this.m_view, alternate);
            }
            else
            {
                this.m_view.setAlternatePath(null);
            }
            @default.save();
        }

        public static bool isConfigFromLabelOrPromotionState(ViewConfiguration cfg)
        {
            return cfg.isLabelBased() || cfg.isPromotionStateBased();
        }

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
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
