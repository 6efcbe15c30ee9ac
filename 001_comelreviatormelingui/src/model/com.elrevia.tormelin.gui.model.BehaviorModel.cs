/*
 * Decides whether switching a view from one configuration to another changes what it is based on:
 * the tip, a label, a promotion state or a point in time.
 */
using System;

namespace com
{
	
	namespace elrevia
	{
		
		namespace tormelin
		{
			
			namespace gui
			{
				namespace model
				{
					
					public class BehaviorModel
					{
						/// <summary>
						/// A null or tip initial config counts as changed only when the new one is
						/// not tip. Label and promotion-state configs compare IDs, and time configs
						/// compare times with Equals. A switch to a different kind, or an initial
						/// config of none of these kinds, counts as changed. E.g. label 5 to label
						/// 5 gives false, and label 5 to a time config gives true. newConfig is
						/// read without a null check.
						/// </summary>
						public static bool isConfigurationChanged(com.tormelin.ViewConfiguration initialConfig, com.tormelin.ViewConfiguration newConfig)
						{
							if (initialConfig == null || initialConfig.isTip())
								return !newConfig.isTip();
							else if (initialConfig.isLabelBased())
							{
								if (newConfig.isLabelBased())
								{
									// The ternary gives 0 for equal IDs, so the result is true
									// only when the labels differ.
									return ((initialConfig.getLabel().getID() == newConfig.getLabel().getID()) ? 0:1) != 0;
								}
								return true;
							}
							else if (initialConfig.isPromotionStateBased())
							{
								if (newConfig.isPromotionStateBased())
								{
									return ((initialConfig.getPromotionState().getID() == newConfig.getPromotionState().getID()) ? 0:1) != 0;
								}
								return true;
							}
							else if (initialConfig.isTimeBased())
							{
								if (newConfig.isTimeBased())
									return !initialConfig.getTime().Equals(newConfig.getTime());
								return true;
							}
							return true;
						}
						public BehaviorModel()
						{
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
					}
				}
			}
		}
	}
}
