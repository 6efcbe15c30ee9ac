using System;
using com.tormelin;
using DateTime = com.tormelin.util.DateTime;

namespace com.elrevia.tormelin.gui.model
{
	/**
	 * LabelEditorModel is a utility class for encapsulating common functionality used
	 * by Create and Edit Label dialogs.
	 */
	public class LabelEditorModel
	{
		/**
		 * Method createNewLabel
		 *
		 * Creates a revision label or a view label for the view. A view label is
		 * cloned from the label that a label based or promotion state based
		 * configuration refers to, if that label can be found.
		 *
		 * @param   view                    has its various create/clone label methods called
		 * @param   srcRevLabel             Provides the Revision label created in Browse Files tab,can be NULL
		 * @param   cfg                     provides the source of the cloned label
		 * @param   isRevision              whether to create a revision label for the view
		 * @param   labelName               labelName
		 * @param   labelDescription        labelDescription
		 *
		 * @return  com.tormelin.Label
		 */
		public static Label createNewLabel(View view, Label srcRevLabel, ViewConfiguration cfg,
			bool isRevision, String labelName, String labelDescription, bool isBuildLabel,
			bool isFrozen)
		{
			Label result = null;
			
			// A revision label is cloned from the source label when one is given, otherwise
			// created empty.
			if (isRevision)
			{
				if (srcRevLabel != null)
					result = view.cloneRevisionLabel(srcRevLabel, labelName, labelDescription, isFrozen);
				else
					result = view.createRevisionLabel(labelName, labelDescription, isFrozen);
			}
			else
			{
				// Label or promotion-state configurations clone the label they point at, so the
				// new view label copies its contents.
				if (cfg.isLabelBased() || cfg.isPromotionStateBased())
				{
					Label cloneLabel = getCloneLabel(view, cfg);
					if (cloneLabel != null)
					{
						result = view.cloneViewLabel(cloneLabel, labelName, labelDescription, isBuildLabel, isFrozen);
						// Time zero marks the clone as not tied to a point in time.
						result.setTime(new DateTime(0.0D));
					}
					else
					{
					    // Throw exception when label based config has invalid label id
						if (cfg.isLabelBased() || (cfg.isPromotionStateBased() && getPromotionLabelID(view, cfg) != -1))
							throw new java.lang.Exception(Res.getString(ResIDs.LABEL_EDITOR_BAD_LABEL_ID));
						result = view.createViewLabel(labelName, labelDescription, new DateTime(0.0D), isBuildLabel, isFrozen);
					}
				}
				else
					result = view.createViewLabel(labelName, labelDescription, cfg.isTip() ? new DateTime(0.0D) : cfg.getTime(), isBuildLabel, isFrozen);
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns the state's label id, -1 when the state exists without a label, and -2 when the
		/// state is not found or the configuration is not promotion based.
		/// </summary>
		private static int getPromotionLabelID(View view, ViewConfiguration config)
		{
			if (config.isPromotionStateBased())
			{
				PromotionState promotionState = findPromotionState(view, config.getPromotionState().getID());
				if (promotionState != null && promotionState.getLabel() != null)
					return promotionState.getLabel().getID();
			    else if (promotionState != null && promotionState.getLabel() == null)
			        return -1;
			}
			return -2;
		}
		private static Label getCloneLabel(View view, ViewConfiguration config)
		{
		    if (config.isLabelBased())
				return findLabel(view, config.getLabel().getID());
			if (config.isPromotionStateBased())
			{	   
			    PromotionState promotionState = findPromotionState(view, config.getPromotionState().getID());
				if (promotionState != null && promotionState.getLabel() != null)
					return findLabel(view, promotionState.getLabel().getID());
			} 
			return null;
		}
		
		/// <summary>
		/// Linear search by id; returns null when no label matches.
		/// </summary>
		private static Label findLabel(View view, int id)
		{
			Label[] labels = view.getLabels();
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].getID() == id)
					return labels[i];
			}
			return null;
		}
		private static PromotionState findPromotionState(View view, int id)
		{
			// A view without a promotion model has no states, so the result is null.
			PromotionModel model = view.getPromotionModel();
			if (model != null)
			{
				PromotionState[] states = model.getPromotionStates();
				for (int i = 0; i < states.Length; i++)
					if (states[i].getID() == id)
						return states[i];
			}
			return null;
		}
	}
}
