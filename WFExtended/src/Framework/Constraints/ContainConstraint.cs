using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Linq;

namespace WFExtended.Framework.Constraints
{
    /// <summary>
    /// check an activity contains other activities using a tree walker
    /// </summary>
    /// <typeparam name="A"></typeparam>
    public class ContainConstraint<A> : AActivityTypesConstraint<A> where A : Activity
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="isWarning"></param>
        /// <param name="propertyName"></param>
        /// <param name="childActivityTypes"></param>
        public ContainConstraint(bool isWarning, string propertyName, params Type[] childActivityTypes)
            : base(isWarning, false, propertyName, childActivityTypes)
        {

        }

        /// <summary>
        /// provide the set of acitivies to test
        /// </summary>
        /// <param name="validationContext"></param>
        /// <returns></returns>
        public override Activity<IEnumerable<Activity>> GetActivitiesToValidate(DelegateInArgument<ValidationContext> validationContext)
        {
            // The child subtree holds every activity below this one, so a match at any depth
            // passes the check.
            return new GetChildSubtree { ValidationContext = validationContext };
        }

        /// <summary>
        /// the error message for diagnostics
        /// </summary>
        public override string ErrorMessage
        {
            get
            {
                // The message lists the names of every expected child type, joined by commas.
                return string.Format("{0} doesn't contains no  activities of type  {1}", typeof(A).Name, string.Join(",", _activityTypes.Select(T => T.Name)));
            }
        }
    }
}
