using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WFExtended.Framework.Constraints
{
    /// <summary>
    /// will check an activity is inside an other activity tree
    /// </summary>
    /// <typeparam name="A"></typeparam>
    public class BeInsideConstraint<A> : AActivityTypesConstraint<A> where A : Activity
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="isWarning"></param>
        /// <param name="propertyName"></param>
        /// <param name="parentActivityTypes"></param>
        public BeInsideConstraint(bool isWarning, string propertyName, params Type[] parentActivityTypes)
            : base(isWarning, false, propertyName, parentActivityTypes)
        {

        }

        /// <summary>
        /// get the parent list of the analysed activity
        /// </summary>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        public override Activity<IEnumerable<Activity>> GetActivitiesToValidate(DelegateInArgument<ValidationContext> validationContext)
        {
            // The parent chain runs from the activity up to the root, so any enclosing activity of
            // a listed type passes the check.
            return new GetParentChain() { ValidationContext = validationContext };
        }

        /// <summary>
        /// error message for invalid activity design
        /// </summary>
        public override string ErrorMessage
        {
            get
            {
                // For example "WcfOperationInvoker`1 must be inside activity of Type
                // IWcfProxyActivity".
                return string.Format("{0} must be inside activity of Type {1}", typeof(A).Name, string.Join(",", _activityTypes.Select(T => T.Name)));
            }
        }
    }
}
