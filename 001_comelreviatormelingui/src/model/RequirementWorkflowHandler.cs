/*
 * Workflow handler for requirements: initialization and property-change handling do nothing, and
 * only the property named "Name" is required.
 */
using System;using java.util;
using com.tormelin;
using com.ms.vjsharp.cor;

using Infragistics.Win.UltraWinChart;

namespace com.elrevia.tormelin.gui.model
{
    public class RequirementWorkflowHandler : WorkflowHandler
    {
        public RequirementWorkflowHandler() : base()
        {
        }// end constructor

        public override void initializeProperties()
        {
        }

        [JavaFlags(4)]
        public override void processPropertyChange(Property prop, Object value)
        {
        }//end processPropertyChange

        public override bool isRequired(Property prop)
        {
            // The constant is on the left, so a null property name gives false; matching is
            // case-sensitive.
            if (RequirementUtils.NAME.Equals(prop.getName()))
                return true;
            return false;
        }//end isRequired

    }//end class RequimrementWorkflowHandler
}//end namespace
